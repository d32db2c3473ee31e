using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eMedPlantMode
    {
        Manual = 1,
        P1 = 2,
        P2 = 3,
        P1P2 = 4,
        Program = 5
    }
}

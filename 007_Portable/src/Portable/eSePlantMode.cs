using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eSePlantMode
    {
        Imemory = 1,
        Green,
        P1,
        P2,
        P1P2,
        Program,
        BoostTemporary,
        BoostPermanent
    }
}

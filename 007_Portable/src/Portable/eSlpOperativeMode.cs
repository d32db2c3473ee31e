using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eSlpOperativeMode
    {
        Green,
        Comfort,
        Fast,
        Auto,
        HcHp
    }
}

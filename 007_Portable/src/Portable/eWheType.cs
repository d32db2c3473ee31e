using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eWheType : byte
    {
        Velis = 1,

        SuperEfficient = 2,

        Med = 3,

        SplitLongPipe = 4,

        Andris = 5,

        PowerRussis = 6
    }
}

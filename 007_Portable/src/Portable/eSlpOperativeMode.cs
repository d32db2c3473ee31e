/*
 * Five modes numbered from 0, so Green is the default; every later name aliases one of them.
 */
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
        HcHp,
        HeatPump = HcHp,
        Eco = Green,
        Plus = Fast,
        iComfort = Auto,
        Idle = HcHp,
        ExtremeEconomy = Green,
        Boost = Fast,
        Economy = Auto,
        Boiler = HcHp
    }
}

/*
 * Four states, 1 to 4, stored as text; Off, On and Pending are aliases.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eSlpHpState
    {
        Idle = 1,
        Heating,
        AntilegionellaOn,
        AntifreezeOn,
        Off = Idle,
        On = Heating,
        Pending = Heating
    }
}

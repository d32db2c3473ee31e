/*
 * Plant states 0 to 3, stored as text; Idle, also named Normal, is the default.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eVelisPlantState
    {
        Idle = 0,
        Heating1,
        Heating2,
        Heating3,
        Normal = Idle,
        Heating = Heating1
    }
}

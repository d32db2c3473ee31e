using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eVelisPlantMode
    {
        Manual = 1,
        DailyProg = 2,
        WeeklyProg = 5,
        Night = 8
    }
}

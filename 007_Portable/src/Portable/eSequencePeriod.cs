using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eSequencePeriod
    {
        Last24Hours = 1,
        Last7Days,
        Last30Days,
        Last12Months
    }
}

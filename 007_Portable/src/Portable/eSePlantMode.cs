using SQLite;

namespace QuanoLin.Mobile.Entities
{
    /// <summary>
    /// Eight mode codes, 1 to 8, stored as text; every later name reuses one of them.
    /// </summary>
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
        BoostPermanent,
        /// <summary>
        /// Aliases share codes, so P1, DailyProgAutoOcho, Timeprog and TimeProg all equal 3. A
        /// value read back cannot tell which of these names was meant.
        /// </summary>
        DailyProgAutoOcho = P1,
        ShowerAutoOcho = P2,
        ShowerManOcho = P1P2,
        DailyProgManOcho = Program,
        Timeprog = P1,
        Summer = P2,
        Winter = P1P2,
        ExternalTemperature = Program,
        TimeProg = P1,
        TimeProgMaster = P2,
        TimeProgFrostProtection = P1P2,
        TimeProgMasterFrostProtection = Program,
        OfflineTimeProg = Imemory,
        OfflineTimeProgMaster = Green,
        Boost = BoostTemporary,
        BoostFrostProtection = BoostPermanent,
        GoodMorning = Program,
        WinterProg = Program
    }
}

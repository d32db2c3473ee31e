/*
 * Names the analytics events as plain strings, each equal to its field name. The fields are static
 * but not readonly, so any code can reassign them.
 */
namespace QuanoLin.Mobile.Core.Analitics
{
    /// <summary>
    /// All event names goes here ...
    /// </summary>
    public static class AnalyticsServiceEvents
    {
        public static string TurnOff = "TurnOff";
        public static string SetWinter = "SetWinter";
        public static string SetSummer = "SetSummer";
        public static string SetHoliday = "SetHoliday";
        public static string SetCooling = "SetCooling";
        public static string SetHeatingOnly = "SetHeatingOnly";
        
    }
}

/*
 * Message texts for the Slp home screen: activation notices for seven operative modes (green,
 * comfort, HcHp, fast, IMemory, program, manual), boost on and off, temperature texts for the time
 * program screen, upper and lower limits and pending application, plus holiday texts.
 */
namespace QuanoLin.Mobile.Presentation.SlpHome
{
    public interface ISlpHomeTextProvider
    {
        string MsgGreenModeActivated { get; }

        string MsgComfortModeActivated { get; }

        string MsgHcHpModeActivated { get; }

        string MsgFastModeActivated { get; }

        string MsgIMemoryModeActivated { get; }

        string MsgProgramModeActivated { get; }

        string MsgManualModeActivated { get; }

        string MsgBoostModeActivated { get; }

        string MsgBoostModeDeactivated { get; }

        string MsgTemperatureMustBeChangedInTimeProgScreen { get; }

        string MsgTemperatureCannotBeGreaterThanFormatted { get; }

        string MsgTemperatureCannotBeLessThanFormatted { get; }

        /// <summary>
        /// Holiday texts: an until label and a notice that holiday starts after boost, followed by
        /// the two notices that operative mode cannot change in boost or holiday.
        /// </summary>
        string HolidayUntil { get; }

        string HolidayWillBeActivatedAfterBoost { get; }

        string MsgInBoostModeCannotChangeOperativeMode { get; }

        string MsgInHolidayModeCannotChangeOperativeMode { get; }

        string MsgTemperatureWillBeApplyed { get; }

    }
}

/*
 * Supplies the Slp home page messages from string resources through the application context,
 * reading each text on every access. Unlike the Se and Med home pages, its mode messages come from
 * msg resources. Property names do not always match the resource ids.
 */
using Android.App;
using Android.Content;
using QuanoLin.Mobile.Presentation.SlpHome;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Texts of the Slp home page, from the string resources
    /// </summary>
    public class SlpHomeTextProvider : ISlpHomeTextProvider
    {
        private readonly Context m_context;

        public SlpHomeTextProvider()
        {
            m_context = Application.Context;
        }

        /// <summary>
        /// Reads msgGreenModeActivated, not the tstGreenModeActivated the Se home page reads, so
        /// the same message exists as two texts.
        /// </summary>
        public string MsgGreenModeActivated => m_context.Resources.GetString(Resource.String.msgGreenModeActivated);

        public string MsgComfortModeActivated => m_context.Resources.GetString(Resource.String.msgComfortModeActivated);

        public string MsgHcHpModeActivated => m_context.Resources.GetString(Resource.String.msgHcHpModeActivated);

        public string MsgFastModeActivated => m_context.Resources.GetString(Resource.String.msgFastModeActivated);

        public string MsgIMemoryModeActivated => m_context.Resources.GetString(Resource.String.msgIMemoryModeActivated);

        public string MsgProgramModeActivated => m_context.Resources.GetString(Resource.String.msgProgramModeActivated);

        public string MsgManualModeActivated => m_context.Resources.GetString(Resource.String.msgManualModeActivated);

        public string MsgBoostModeActivated => m_context.Resources.GetString(Resource.String.msgBoostModeActivated);

        public string MsgBoostModeDeactivated => m_context.Resources.GetString(Resource.String.msgBoostModeDeactivated);

        /// <summary>
        /// Reads msgTempSetpointMustBeChangedInTimeProgPage, a different resource from the tst one
        /// the other home pages read under this same property name.
        /// </summary>
        public string MsgTemperatureMustBeChangedInTimeProgScreen => m_context.Resources.GetString(Resource.String.msgTempSetpointMustBeChangedInTimeProgPage);

        public string MsgTemperatureCannotBeGreaterThanFormatted => m_context.Resources.GetString(Resource.String.msgTemperatureCannotBeGreaterThanFormatted);

        public string MsgTemperatureCannotBeLessThanFormatted => m_context.Resources.GetString(Resource.String.msgTemperatureCannotBeLessThanFormatted);

        /// <summary>
        /// This and the next property have no Msg prefix but are read the same way; the second
        /// reads msgHolidayWillBeActivatedAfterBoost.
        /// </summary>
        public string HolidayUntil => m_context.Resources.GetString(Resource.String.holidayUntil);

        public string HolidayWillBeActivatedAfterBoost => m_context.Resources.GetString(Resource.String.msgHolidayWillBeActivatedAfterBoost);

        public string MsgInBoostModeCannotChangeOperativeMode => m_context.Resources.GetString(Resource.String.msgInBoostModeCannotChangeOperativeMode);

        public string MsgInHolidayModeCannotChangeOperativeMode => m_context.Resources.GetString(Resource.String.msgInHolidayModeCannotChangeOperativeMode);

        /// <summary>
        /// Reads msgTempWillBeApplyed, whose id differs from the property name, so look for the
        /// text by that id.
        /// </summary>
        public string MsgTemperatureWillBeApplyed => m_context.Resources.GetString(Resource.String.msgTempWillBeApplyed);
    }
}

/*
 * Supplies the Se home page messages from string resources through the application context,
 * reading each text anew on every access. Most mode messages come from tst resources, while the
 * two temperature limit texts come from msg ones.
 */
using Android.App;
using Android.Content;
using QuanoLin.Mobile.Presentation.SeHome;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Texts of the Se home page, from the string resources
    /// </summary>
    public class SeHomeTextProvider : ISeHomeTextProvider
    {
        private readonly Context m_context;

        public SeHomeTextProvider()
        {
            m_context = Application.Context;
        }

        public string MsgGreenModeActivated => m_context.Resources.GetString(Resource.String.tstGreenModeActivated);

        public string MsgImemoryModeActivated => m_context.Resources.GetString(Resource.String.tstImemoryModeActivated);

        /// <summary>
        /// Reads tstProgramModeActivated, the same resource the Med home page uses for this
        /// message.
        /// </summary>
        public string MsgProgramModeActivated => m_context.Resources.GetString(Resource.String.tstProgramModeActivated);

        public string MsgTemporaryBoostModeActivated => m_context.Resources.GetString(Resource.String.tstTemporaryBoostModeActivated);

        public string MsgPermanentBoostModeActivated => m_context.Resources.GetString(Resource.String.tstPermanentBoostModeActivated);

        /// <summary>
        /// Shares tstTemperatureMustBeChangedInTimeProgScreen with the Med home page, so its text
        /// changes on both.
        /// </summary>
        public string MsgTemperatureMustBeChangedInTimeProgScreen => m_context.Resources.GetString(Resource.String.tstTemperatureMustBeChangedInTimeProgScreen);

        /// <summary>
        /// The two limit texts read the same msg resources as the Med and Slp home pages.
        /// </summary>
        public string MsgTemperatureCannotBeGreaterThanFormatted => m_context.Resources.GetString(Resource.String.msgTemperatureCannotBeGreaterThanFormatted);

        public string MsgTemperatureCannotBeLessThanFormatted => m_context.Resources.GetString(Resource.String.msgTemperatureCannotBeLessThanFormatted);
    }
}

/*
 * Supplies the Med home page messages from string resources through the application context,
 * reading each text on every property access rather than keeping it.
 */
using Android.App;
using Android.Content;
using QuanoLin.Mobile.Presentation.MedHome;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Texts of the Med home page, from the string resources
    /// </summary>
    public class MedHomeTextProvider : IMedHomeTextProvider
    {
        private readonly Context m_context;

        public MedHomeTextProvider()
        {
            // The application context is read once here and used for every lookup after.
            m_context = Application.Context;
        }

        public string MsgTemperatureCannotBeLessThanFormatted => m_context.Resources.GetString(Resource.String.msgTemperatureCannotBeLessThanFormatted);

        public string MsgTemperatureCannotBeGreaterThanFormatted => m_context.Resources.GetString(Resource.String.msgTemperatureCannotBeGreaterThanFormatted);

        /// <summary>
        /// The property is named Msg but reads a tst resource, as the three mode messages below do,
        /// so renaming the property does not change which resource is read.
        /// </summary>
        public string MsgTemperatureMustBeChangedInTimeProgScreen => m_context.Resources.GetString(Resource.String.tstTemperatureMustBeChangedInTimeProgScreen);

        public string MsgProgramModeActivated => m_context.Resources.GetString(Resource.String.tstProgramModeActivated);

        public string MsgEcoModeActivated => m_context.Resources.GetString(Resource.String.tstEcoModeActivated);

        public string MsgManualModeActivated => m_context.Resources.GetString(Resource.String.tstManualModeActivated);

        /// <summary>
        /// This and the two power option texts come from msg resources, unlike the mode messages
        /// just above.
        /// </summary>
        public string MsgSetTheSetPoints => m_context.Resources.GetString(Resource.String.msgSetTheSetPoints);

        public string MsgPowerOptionActivated => m_context.Resources.GetString(Resource.String.msgPowerOptionActivated);

        public string MsgPowerOptionDeactivated => m_context.Resources.GetString(Resource.String.msgPowerOptionDeactivated);
    }
}

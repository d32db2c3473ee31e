/*
 * Supplies the Se advanced settings messages from string resources through the application
 * context. The night start and end texts come from tst resources, while the two error texts use
 * msg ones.
 */
using Android.App;
using Android.Content;
using QuanoLin.Mobile.Presentation.SeSettings;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Texts of the Se advanced settings, from the string resources
    /// </summary>
    public class SeAdvSettingsTextProvider : ISeAdvSettingsTextProvider
    {
        private readonly Context m_context;

        public SeAdvSettingsTextProvider()
        {
            m_context = Application.Context;
        }

        /// <summary>
        /// The same resource the Med advanced settings and its screen use, so changing the text
        /// changes all of them.
        /// </summary>
        public string MsgInternetUnreachable => m_context.Resources.GetString(Resource.String.msgInternetUnreachable);

        public string MsgServerError => m_context.Resources.GetString(Resource.String.msgServerError);

        public string MsgInvalidNightStartFormatted => m_context.Resources.GetString(Resource.String.tstInvalidNightStartFormatted);

        public string MsgInvalidNightEndFormatted => m_context.Resources.GetString(Resource.String.tstInvalidNightEndFormatted);
    }
}

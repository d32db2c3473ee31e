/*
 * Supplies the Med advanced settings messages by reading string resources through the application
 * context, looking each text up again on every property read.
 */
using Android.App;
using Android.Content;
using QuanoLin.Mobile.Presentation.MedSettings;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Texts of the Med advanced settings, from the string resources
    /// </summary>
    public class MedAdvSettingsTextProvider : IMedAdvSettingsTextProvider
    {
        private readonly Context m_context;

        public MedAdvSettingsTextProvider()
        {
            // The application-wide context is taken, so the provider holds no activity.
            m_context = Application.Context;
        }

        public string MsgInternetUnreachable => m_context.Resources.GetString(Resource.String.msgInternetUnreachable);

        public string MsgServerError => m_context.Resources.GetString(Resource.String.msgServerError);
    }
}

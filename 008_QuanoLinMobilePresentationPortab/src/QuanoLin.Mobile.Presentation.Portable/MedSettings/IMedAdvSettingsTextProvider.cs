/*
 * Med advanced settings messages for an unreachable internet connection and a server error.
 */
namespace QuanoLin.Mobile.Presentation.MedSettings
{
    public interface IMedAdvSettingsTextProvider
    {
        string MsgInternetUnreachable { get; }

        string MsgServerError { get; }
    }
}

/*
 * Se advanced settings messages: internet unreachable, server error, and invalid night start or
 * night end.
 */
namespace QuanoLin.Mobile.Presentation.SeSettings
{
    public interface ISeAdvSettingsTextProvider
    {
        string MsgInternetUnreachable { get; }

        string MsgServerError { get; }

        string MsgInvalidNightStartFormatted { get; }

        string MsgInvalidNightEndFormatted { get; }
    }
}

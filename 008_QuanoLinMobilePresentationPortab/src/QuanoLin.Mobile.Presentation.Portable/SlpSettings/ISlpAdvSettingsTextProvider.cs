/*
 * Slp advanced settings messages for an unreachable internet connection and a server error.
 */
namespace QuanoLin.Mobile.Presentation.SlpSettings
{
    public interface ISlpAdvSettingsTextProvider
    {
        string MsgInternetUnreachable { get; }

        string MsgServerError { get; }
    }
}

/*
 * Read-only message texts for the Med home screen: lower and upper temperature limit errors, a
 * pointer to the time program screen for temperature changes, program, eco and manual mode
 * notices, a set-points prompt, and power option on or off.
 */
namespace QuanoLin.Mobile.Presentation.MedHome
{
    public interface IMedHomeTextProvider
    {
        string MsgTemperatureCannotBeLessThanFormatted { get; }

        string MsgTemperatureCannotBeGreaterThanFormatted { get; }

        string MsgTemperatureMustBeChangedInTimeProgScreen { get; }
        
        string MsgProgramModeActivated { get; }

        string MsgEcoModeActivated { get; }

        string MsgManualModeActivated { get; }

        string MsgSetTheSetPoints { get; }

        string MsgPowerOptionActivated { get; }

        string MsgPowerOptionDeactivated { get; }

    }
}

/*
 * Message texts for the Se home screen: five mode activation notices (green, Imemory, program,
 * temporary and permanent boost), a pointer to the time program screen for temperature changes,
 * and upper and lower temperature limit errors.
 */
namespace QuanoLin.Mobile.Presentation.SeHome
{
    public interface ISeHomeTextProvider
    {
        string MsgGreenModeActivated { get; }

        string MsgImemoryModeActivated { get; }

        string MsgProgramModeActivated { get; }

        string MsgTemporaryBoostModeActivated { get; }

        string MsgPermanentBoostModeActivated { get; }

        string MsgTemperatureMustBeChangedInTimeProgScreen { get; }

        string MsgTemperatureCannotBeGreaterThanFormatted { get; }

        string MsgTemperatureCannotBeLessThanFormatted { get; }
    }
}

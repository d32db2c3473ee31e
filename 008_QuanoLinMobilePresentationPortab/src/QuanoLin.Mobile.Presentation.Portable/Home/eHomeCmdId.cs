/*
 * Home command ids run from TurnOn (0) to Reload (8). Each member of the second group shares a
 * value with one above, so Power_On equals TurnOn (0), and a switch cannot list both as case
 * labels.
 */
namespace QuanoLin.Mobile.Presentation.Home
{
	public enum eHomeCmdId
    {
        TurnOn,
        TurnOff,
        SetProgMode,
        SetManualMode,
        SetNightMode,
        TurnEcoOn,
        TurnEcoOff,
        SetRequestedShowers,
        Reload,

        // the names HomePageFragment (part 002) gives the same commands
        Power_On = TurnOn,
        Power_Off = TurnOff,
        PlantMode_SetProg = SetProgMode,
        PlantMode_SetManual = SetManualMode,
        PlantMode_SetNight = SetNightMode,
        EcoOn = TurnEcoOn,
        EcoOff = TurnEcoOff
    }
}

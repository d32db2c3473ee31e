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
        Reload
    }
}

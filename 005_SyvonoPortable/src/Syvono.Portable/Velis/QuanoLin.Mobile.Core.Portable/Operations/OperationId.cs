/*
 * Numbers every queued operation kind, starting at 1 and rising by one per member up to
 * GenericDelegate at 52. Screen-facing alias names are then added that reuse earlier values.
 */
namespace QuanoLin.Mobile.Core
{
  /// <summary>
  /// 0 has no name, so default(eOperationId) matches no member. Adding a member in the middle
  /// renumbers every later one, and the numeric comments must be kept in step.
  /// </summary>
  public enum eOperationId
  {
    // 1
    ReloadHome = 1,
    // 2
    TurnOn,
    // 3
    TurnOff,
    // 4
    SetProgMode,
    // 5
    SetManualMode,
    // 6
    SetNightMode,
    // 7
    TurnEcoOn,
    // 8
    TurnEcoOff,
    // 9
    SetRequestedShowers,
    // 10
    ReloadTimeProg,
    // 11
    SetTimeProg,
    // 12
    SynchronizeHomeData,
    // 13
    SynchronizeTimeProgData,
    // 14
    DataSynchronizationTask,
    // 15
    SeSynchronizeHomeData,
    // 16
    SeTurnOn,
    // 17
    SeTurnOff,
    // 18
    SeSetGreenMode,
    // 19
    SeSetProgramMode,
    // 20
    SeSetBoostTemporaryMode,
    // 21
    SeSetBoostPermanentMode,
    // 22
    SeSetImemoryMode,
    // 23
    SeSetRequestedTemperature,
    // 24
    SeSetRequestedBoostTemperature,
    // 25
    SeReloadHome,
    // 26
    ReloadPlantSettings,
    // 27
    SavePlantSettings,
    // 28
    MedSetManualMode,
    // 29
    MedSetProgramMode,
    // 30
    MedSynchronizeHomeData,
    // 31
    MedTurnEcoOn,
    // 32
    MedSetRequestedTemperature,
    // 33
    MedTurnOn,
    // 34
    MedTurnOff,
    // 35
    MedReloadHome,
    // 36
    MedTurnPowerOptionOn,
    // 37
    MedTurnPowerOptionOff,
    // 38
    SlpReloadHome,
    // 39
    SlpTurnOn,
    // 40
    SlpSynchronizeHomeData,
    // 41
    SlpTurnOff,
    // 42
    SetSlpProgramMode,
    // 43
    SetSlpManualMode,
    // 44
    SetSlpOperativeMode,
    // 45
    SlpSetRequestedTemperature,
    // 46
    SlpSetHoliday,
    // 47
    SlpTurnOffBoost,
    // 48
    SlpTurnOnBoost,
    // 49
    SlpSetTimeProg,
    // 50
    SlpSynchronizeTimeProgData,
    // 51
    SlpReloadTimeProg,
		// 52
		GenericDelegate,
    // the names the screens use for the operations above
    ReloadPage = ReloadHome,
    /// <summary>
    /// Aliases share the numeric value of their target, so they compare equal to it.
    /// </summary>
    SeReload = SeReloadHome,
    ReloadSlpTimeProg = SlpReloadTimeProg,
    /// <summary>
    /// CheckFeatures, SeSettingsGetSettings and GetSlpAdvSettings all equal ReloadPlantSettings
    /// (26). A switch cannot give them separate cases, and ToString on 26 may return any of these
    /// names.
    /// </summary>
    CheckFeatures = ReloadPlantSettings,
    SeSettingsGetSettings = ReloadPlantSettings,
    GetSlpAdvSettings = ReloadPlantSettings,
    /// <summary>
    /// These three all equal SavePlantSettings (27) and cannot be told apart at run time.
    /// </summary>
    PlantSettingsWrite = SavePlantSettings,
    SeSettingsSetSettings = SavePlantSettings,
    SaveSlpAdvSettings = SavePlantSettings,
	}
}

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// The standard scenarios of <see cref="SlpStandardScenarioFactory"/>.
  /// </summary>
  public enum eSlpScenarioId
  {
    Daily = 1,
    Night = 2,
  }
}

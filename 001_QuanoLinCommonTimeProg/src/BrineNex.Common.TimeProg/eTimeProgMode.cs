namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// What the temperature ids of a weekly plan stand for.
  /// </summary>
  public enum eTimeProgMode
  {
    /// <summary>Levels of the programme (reduced, comfort...).</summary>
    TimePrograms = 1,

    /// <summary>Temperatures (<c>BaseTemp + id * Tick</c>).</summary>
    Temperatures = 2,
  }
}

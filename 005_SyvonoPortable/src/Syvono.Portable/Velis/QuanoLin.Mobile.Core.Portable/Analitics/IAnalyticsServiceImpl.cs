/*
 * Declares a single-method contract for recording a named analytics event.
 */
namespace QuanoLin.Mobile.Core.Analitics
{
  public interface IAnalyticsServiceImpl
  {
    void LogEvent(string eventName);
  }
}

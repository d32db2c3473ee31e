/*
 * Declares where the application keeps logs, databases, temporary files, crash flags and
 * performance event files. Some paths are computed from an argument rather than fixed.
 */
namespace QuanoLin.Mobile.Core.Configuration
{
  public interface IAppPaths
  {
    string LogsFolderPath { get; }
    string DbFolderPath { get; }
    string LogFilePath { get; }
    string ExceptionsLogFilePath { get; }
    /// <summary>
    /// The database file path depends on a version number, so each version can map to its own file.
    /// </summary>
    string GetDbFilePath(int version);
    string TmpFolderPath { get; }
    string UnhandledExceptionsLogFilePath { get; }
    string UnhandledExceptionsFlagFilePath { get; }
    string UnhandledExceptionsFlagFileName { get; }

    /// <summary>
    /// Both the name and the path vary with the phase string passed in.
    /// </summary>
    string PerfEventsFileName(string phase);
    string PerfEventsFilePath(string phase);
  }
}

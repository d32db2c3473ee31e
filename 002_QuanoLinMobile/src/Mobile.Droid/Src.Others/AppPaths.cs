/*
 * Supplies the app's file and folder paths, all under the user's personal folder, and prepares the
 * folders on first use. The first AppPaths constructed in the process creates the Logs, Database
 * and ~Tmp folders and deletes the files left in ~Tmp; later instances skip this through a static
 * flag. Every path property builds its result anew on each read, so instances hold no state of
 * their own.
 */
using System;
using System.IO;
using QuanoLin.Mobile.Core.Configuration;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

// ReSharper disable once CheckNamespace
namespace QuanoLin.Mobile.Configuration
{
    public class AppPaths : IAppPaths
    {
        #region · Fields ·
        /// <summary>
        /// Ensures that the folder path initializations are performed
        /// only once.
        /// </summary>
        static bool ms_runOnce = false;
        #endregion

        #region · Construction ·
        public AppPaths()
        {
            // Locking on the type stops two threads constructing at once from both running the
            // setup; the flag is set only at the end, so if creating folders or deleting files
            // throws, the next construction tries again.
            lock (typeof(AppPaths))
            {
                if (ms_runOnce)
                {
                    return;
                }

                // Create the necessary folders
                Directory.CreateDirectory(LogsFolderPath);
                Directory.CreateDirectory(DbFolderPath);
                Directory.CreateDirectory(TmpFolderPath);

                var tmpFolderInfo = new DirectoryInfo(TmpFolderPath);
                // Only files directly inside ~Tmp are deleted; subfolders stay.
                tmpFolderInfo.EnumerateFiles().Each(f => f.Delete());

                ms_runOnce = true;
            }
        }
        #endregion

        #region · IAppPath implementation ·
        public string LogsFolderPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Logs");
        public string DbFolderPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Database");

        public string LogFilePath => Path.Combine(LogsFolderPath, "brineNex.log");

        public string ExceptionsLogFilePath => Path.Combine(LogsFolderPath, "brineNex-exceptions.log");

        public string UnhandledExceptionsLogFilePath =>
            Path.Combine(LogsFolderPath, "brineNex-unhandled-exceptions.log");

        public string UnhandledExceptionsFlagFilePath => Path.Combine(LogsFolderPath, UnhandledExceptionsFlagFileName);

        public string UnhandledExceptionsFlagFileName => "brineNex-flag-unhandled-exceptions.log";

        public string PerfEventsFileName(string phase)
        {
            Check.That<PreCondition>().WithId(id: "180314080325").IsNotNullOrEmpty(phase, trim: true);
            // For example, phase " Startup " gives perfEvents_startup.txt.
            return "perfEvents_{0}.txt".FormatMe(phase.Trim().ToLower());
        }
        public string PerfEventsFilePath(string phase)
        {
            return Path.Combine(LogsFolderPath, PerfEventsFileName(phase));
        }

        /// <param name="version">Database version.</param>
        /// <returns>The absolute path to the database</returns>
        public string GetDbFilePath(int version)
        {
            // For example, version 3 gives brineNex_v3.db3 inside the Database folder.
            return Path.Combine(DbFolderPath, "brineNex_v{0}.db3".FormatMe(version));
        }
        #endregion

        #region IAppPaths implementation
        public string TmpFolderPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "~Tmp");
        #endregion
    }
}

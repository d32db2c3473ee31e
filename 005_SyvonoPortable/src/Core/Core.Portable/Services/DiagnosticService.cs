/*
 * Collects diagnostic files from the app's logs and database folders and uploads them over FTP,
 * using connection settings fetched from the diagnostic proxy with the current auth token. Both
 * upload methods fetch those settings first and return a failure result if that call does not
 * succeed. The unhandled-exceptions path checks for flag files before any network call and deletes
 * them only after a successful upload.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.IO;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Services
{
    public class DiagnosticService : IDiagnosticService
    {
        const string k_historicLogFilePattern = "brineNex@*.log";
        const string k_unhandledExceptionsLogFilePattern = "*unhandled-exceptions*";
        const string k_databaseFilePattern = "*.db3";

        /// <summary>
        /// Applied after sorting newest-first by last write time, so only the two most recently
        /// written historic logs are sent.
        /// </summary>
        const int k_historicFilesToTake = 2;

        public readonly Injectable<IAppPaths> AppPaths = new Injectable<IAppPaths>();

        public readonly Injectable<IFileSystem> FileSystem = new Injectable<IFileSystem>();

        public readonly Injectable<IFtpUploader> FtpUploader = new Injectable<IFtpUploader>();

        public readonly Injectable<IDiagnosticProxy> DiagnosticProxy = new Injectable<IDiagnosticProxy>();

        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

        public async Task<IResultInfo<Null>> UploadLogFiles(CancellationToken cancellationToken, TimeSpan? ftpTimeout = null)
        {
            var ftpSetupResult = await this.DiagnosticProxy.@_.FtpSetup(this.AppState.@_.AuthToken, string.Empty, cancellationToken);
            if (!ftpSetupResult.Success)
                return ResultInfo.Failure("Cannot obtain FtpSetup");

            // reset curr log file, we do not want to send a half-empty current log File
            var logger = Logger.TryGetLogger<TxtLogWriter>();
            // The null-conditional calls skip rotation when no TxtLogWriter is registered;
            // otherwise the new file is started before the folder is enumerated below.
            logger?.ForceNewFileCreation();
            logger?.WriteInfo($"Log file rotated", this.GetType());

            // Two most recent history log files
            var historicLogFiles = this.FileSystem.@_.EnumerateFiles(this.AppPaths.@_.LogsFolderPath, false, k_historicLogFilePattern)
                .OrderByDescending(fi => fi.LastWriteTimeUtc)
                .Take(k_historicFilesToTake)
                .Select(fi => fi.FullName);

            // All database files
            var databaseFiles = this.FileSystem.@_.EnumerateFiles(this.AppPaths.@_.DbFolderPath, false, k_databaseFilePattern)
                .Select(fi => fi.FullName);

            // The LINQ chains are deferred, so the sorting, taking and path selection run when
            // UploadFiles iterates this sequence.
            var files = historicLogFiles.Concat(databaseFiles);

            var result = await this.FtpUploader.@_.UploadFiles(files, ftpSetupResult.Result, cancellationToken, ftpTimeout);

            return result;
        }

        public async Task<IResultInfo<Null>> UploadUnhandledExceptionsLogFiles(CancellationToken cancellationToken, TimeSpan? ftpTimeout = null)
        {
            // if no unhandled exceptions flag files, just exit 
            var unhandledExceptionsFlagFiles = this.FileSystem.@_.EnumerateFiles(this.AppPaths.@_.LogsFolderPath, false, this.AppPaths.@_.UnhandledExceptionsFlagFileName).ToArray();
            // The array fixes which flag files are deleted after upload; flags created later are
            // not in it and stay on disk.
            if (unhandledExceptionsFlagFiles.IsEmpty()) 
                return ResultInfo.Success();

            var ftpSetupResult = await this.DiagnosticProxy.@_.FtpSetup(this.AppState.@_.AuthToken, string.Empty, cancellationToken);
            if (!ftpSetupResult.Success)
                return ResultInfo.Failure("Cannot obtain FtpSetup");

            var files = this.FileSystem.@_.EnumerateFiles(this.AppPaths.@_.LogsFolderPath, false, k_unhandledExceptionsLogFilePattern)
                .Select(x => x.FullName);

            var result = await this.FtpUploader.@_.UploadFiles(files, ftpSetupResult.Result, cancellationToken, ftpTimeout);
            if (result.Success)
            {
                // Flags are removed only on success, so after a failed upload the next call finds
                // them again and retries.
                unhandledExceptionsFlagFiles.Each(f => f.Delete());
            }

            return result;
        }

    }
}

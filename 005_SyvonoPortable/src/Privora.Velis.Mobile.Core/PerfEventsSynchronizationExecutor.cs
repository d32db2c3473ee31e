using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using UtilsLite.Extensions;
using UtilsLite.IO;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core
{
    /// <summary>
    ///     Data synchronization executor class for performance events upload.
    /// </summary>
    public class PerfEventsSynchronizationExecutor : DataSynchronizationExecutorBase, IDataSynchronizationExecutor
    {
        #region fields.

        #region public.

        /// <summary>
        ///     Моля, използвай този инжектиран обект при обръщение към локалната файлова система.
        /// </summary>
        public readonly Injectable<IFileSystem> FileSystem = new Injectable<IFileSystem>();

        /// <summary>
        ///     Моля, използвай този инжектиран обект при обръщение към пътища на приложни файлове.
        /// </summary>
        public readonly Injectable<IAppPaths> AppPaths = new Injectable<IAppPaths>();

        /// <summary>
        ///     Моля, използвай този инжектиран обект при обръщение към изпращане на файлове по ftp-протокол.
        /// </summary>
        public readonly Injectable<IFtpUploader> FtpUploader = new Injectable<IFtpUploader>();

        /// <summary>
        ///     Моля, използвай този инжектиран обект при обръщение към диагностичния прокси-модул.
        /// </summary>
        public readonly Injectable<IDiagnosticProxy> DiagnosticProxy = new Injectable<IDiagnosticProxy>();

        #endregion

        #endregion

        #region methods.

        #region public.

        #region implemented.

        #region from IDataSynchronizationExecutor.

        /// <seealso cref="IDataSynchronizationExecutor.Execute" />
        public async Task Execute(AppStateSnapshot appState, CancellationToken cancellationToken)
        {
            // ToArray takes a single snapshot, so the same set of files is both uploaded and
            // deleted.
            var perfEventsFiles = FileSystem.Value.EnumerateFiles(AppPaths.Value.LogsFolderPath, false, AppPaths.Value.PerfEventsFileName("*")).ToArray();
            if (!perfEventsFiles.IsEmpty())
            {
                // FTP setup is requested only when there are files to send, which spares a server
                // call on empty runs.
                var ftpSetupResult = await DiagnosticProxy.Value.FtpSetup(appState.AuthToken, String.Empty, cancellationToken);
                if (ftpSetupResult.Success)
                {
                    var uploadResult = await FtpUploader.Value.UploadFiles(perfEventsFiles.Select(fi => fi.FullName), ftpSetupResult.Result, cancellationToken);
                    if (uploadResult.Success)
                    {
                        // Files are deleted only after the whole upload reports success. On any
                        // setup or upload failure they stay in the logs folder and are picked up
                        // again on the next run. Only the files in the earlier snapshot are
                        // deleted, so files written meanwhile are kept.
                        perfEventsFiles.Each(f => f.Delete());
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}

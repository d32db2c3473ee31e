/*
 * Opens one FTP client from the given setup and uploads the listed files one after another into
 * the setup's folder. It stops at the first file the client reports as not uploaded, and returns a
 * failure that names only that file. Cancellation is checked before each file starts. The token is
 * not passed to the upload call, so a file already being sent runs to its end. Success means every
 * file in the list was uploaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Net.Ftp;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    /// <summary>
    /// Uploads diagnostic files (logs, databases, performance events) to the FTP server the cloud hands out.
    /// </summary>
    public class FtpUploader : DiagnosableObject, IFtpUploader
    {
        #region IFtpUploader implementation

        public async Task<IResultInfo<Null>> UploadFiles(IEnumerable<string> filePaths, FtpSetupDTO ftpSetup, CancellationToken cancellationToken, TimeSpan? ftpTimeout = null)
        {
            Check.That<PreCondition>()
                .WithId("261210180201").IsNotNull(filePaths)
                .WithId("261210180202").IsNotNull(ftpSetup);

            using (var client = new FtpClient(ftpSetup.HostName, ftpSetup.Port, ftpSetup.UserName, ftpSetup.Password))
            {
                // Without a timeout the client keeps its own default. The cast keeps whole
                // milliseconds only, so a timeout of 1.5 s becomes 1500.
                if (ftpTimeout.HasValue)
                    client.Timeout = (int)ftpTimeout.Value.TotalMilliseconds;

                foreach (var filePath in filePaths)
                {
                    // cancelled as the synchronisation's calls are, which its loop ignores
                    if (cancellationToken.IsCancellationRequested)
                        throw new TaskCanceledException();

                    var uploaded = await client.UploadFileAsync(new FileInfo(filePath), ftpSetup.Folder);
                    // Files sent before the failing one stay on the server, and files after it are
                    // not tried.
                    if (!uploaded)
                        return ResultInfo.Failure("Cannot upload " + Path.GetFileName(filePath));
                }
            }

            return ResultInfo.Success();
        }

        #endregion
    }
}

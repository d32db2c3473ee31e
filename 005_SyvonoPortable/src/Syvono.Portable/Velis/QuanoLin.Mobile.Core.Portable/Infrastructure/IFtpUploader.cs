/*
 * Declares a cancellable uploader that sends a set of files using a given FTP setup. The timeout
 * is optional and is null when omitted.
 */
using BrineNex.Common.Communications.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Infrastructure
{
  public interface IFtpUploader
  {
    Task<IResultInfo<Null>> UploadFiles(IEnumerable<string> filePaths, FtpSetupDTO ftpSetup, CancellationToken cancellationToken, TimeSpan? ftpTimeout = null);
  }
}

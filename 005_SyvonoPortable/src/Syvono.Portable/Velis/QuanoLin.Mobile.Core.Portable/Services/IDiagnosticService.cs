/*
 * Declares cancellable uploads of the regular and the unhandled exception log files. Each has an
 * optional timeout that is null when omitted.
 */
using QuanoLin.Mobile.Communications;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using System;

namespace QuanoLin.Mobile.Core.Services
{
  public interface IDiagnosticService
  {
    Task<IResultInfo<Null>> UploadLogFiles(CancellationToken cancellationToken, TimeSpan? ftpTimeout = null);
    Task<IResultInfo<Null>> UploadUnhandledExceptionsLogFiles(CancellationToken cancellationToken, TimeSpan? ftpTimeout = null);
  }
}

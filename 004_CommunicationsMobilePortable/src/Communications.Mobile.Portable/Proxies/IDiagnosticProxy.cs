/*
 * Contract that fetches an FTP setup object by name for an authenticated caller, with
 * cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IDiagnosticProxy
    {
        Task<ProxyResult<FtpSetupDTO>> FtpSetup
            (
            AuthToken authToken,
            string name,
            CancellationToken cancellationToken
            );
    }
}

/*
 * Requests FTP setup data for a given name with a GET on a diagnostic path, and returns the
 * factory's task without awaiting it.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Infrastructure.Extensions;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class DiagnosticProxy : ProxyBase, IDiagnosticProxy
    {
        public Task<ProxyResult<FtpSetupDTO>> FtpSetup(AuthToken authToken, string name, CancellationToken cancellationToken)
        {
            // Only the token's presence is checked before the name is placed in the query string.
            Check.That<PreCondition>().WithId("710201001359").IsNotNull(authToken);

            QueryStringBuilderEx queryString = QueryStringBuilder().Name(name);

            return Factory.Create<FtpSetupDTO>("diagnostic/ftpSetup" + queryString,false).ExecuteGetAsync(authToken,cancellationToken);
        }
    }
}

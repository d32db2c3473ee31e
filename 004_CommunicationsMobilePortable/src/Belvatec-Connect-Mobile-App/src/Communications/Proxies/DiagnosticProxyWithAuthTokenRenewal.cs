/*
 * Wraps another diagnostic proxy and adds one retry to FtpSetup: the call goes to the inner proxy
 * first. If the inner proxy answers HTTP 405, the auth token is renewed through the inherited
 * RenewalService and the identical call is repeated once.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class DiagnosticProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IDiagnosticProxy
    {
        private readonly IDiagnosticProxy m_diagnosticProxy;

        public DiagnosticProxyWithAuthTokenRenewal(IDiagnosticProxy diagnosticProxy)
        {
            Check.That<PreCondition>().WithId("151006104557").IsNotNull(diagnosticProxy);
            m_diagnosticProxy = diagnosticProxy;
        }

        public async Task<ProxyResult<FtpSetupDTO>> FtpSetup(AuthToken authToken, string name, CancellationToken cancellationToken)
        {
            var result = await m_diagnosticProxy.FtpSetup(authToken, name, cancellationToken);

            // Only a 405 status leads to renewal; any other status, success or failure, is
            // returned exactly as the inner proxy gave it, and a failed renewal returns the first
            // result.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                if (await authToken.TryRenewAsync(RenewalService,cancellationToken))
                {
                    result = await m_diagnosticProxy.FtpSetup(authToken, name, cancellationToken);
                }
            }

            return result;
        }
    }
}

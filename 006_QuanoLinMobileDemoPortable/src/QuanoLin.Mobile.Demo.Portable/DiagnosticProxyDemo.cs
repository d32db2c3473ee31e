/*
 * Wraps a real diagnostic proxy: outside demo mode FtpSetup forwards the call and returns its
 * result, and in demo mode it answers at once with an unsuccessful result carrying
 * DemoEnvironment.ProxyDelay and no payload.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Demo {
    public class DiagnosticProxyDemo : ProxyDemoBase, IDiagnosticProxy {
        public DiagnosticProxyDemo(IDiagnosticProxy diagnosticProxy) {
            Check.That<PreCondition>().WithId("710201001640").IsNotNull(diagnosticProxy);

            m_diagnosticProxy = diagnosticProxy;
        }
        private readonly IDiagnosticProxy m_diagnosticProxy;

        public async Task<ProxyResult<FtpSetupDTO>> FtpSetup(AuthToken authToken, string name, CancellationToken cancellationToken) {
            if (!AppState._.DemoMode) return await m_diagnosticProxy.FtpSetup(authToken, name, cancellationToken);
            // The result is built from false, the ProxyDelay value of 500 and null; in this branch
            // authToken, name and the cancellation token are not used.
            return new ProxyResult<FtpSetupDTO>(false, DemoEnvironment.ProxyDelay, null);
        }
    }
}

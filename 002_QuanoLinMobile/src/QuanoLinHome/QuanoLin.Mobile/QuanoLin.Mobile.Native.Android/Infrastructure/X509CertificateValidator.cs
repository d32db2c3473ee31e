/*
 * Decides whether a server certificate is accepted, checking three things in order: the app
 * option, the chain status, and the SSL policy errors. When NotValidateSslCert is set, it accepts
 * at once. Otherwise the first chain status other than NoError rejects, unless it is PartialChain,
 * and then any policy error rejects. Each rejection logs the offending flag.
 */
using System.Diagnostics.CodeAnalysis;
using QuanoLin.Mobile.Core;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
    public class X509CertificateValidator : DiagnosableObject, IX509CertificateValidator
    {
        private readonly QuanoLin.Mobile.Core.ReadOnlyAppState m_appState;

        #region .ctor
        public X509CertificateValidator(QuanoLin.Mobile.Core.ReadOnlyAppState appState)
        {
            Check.That<PreCondition>().WithId("151216153155").IsNotNull(appState);

            m_appState = appState;
        }
        #endregion


        #region Protected and private methods
        /*http://stackoverflow.com/questions/1803170/how-to-ignore-ssl-certificate-errors-when-using-httpwebrequest/10357139#10357139*/
        private static X509ChainStatusFlags _Validate(X509Chain chain)
        {
            // Check the certificates in the chain for validation status flags.

            if (chain.ChainStatus.IsNullOrEmpty())
            {
                // No chain statuses at all counts as a chain without errors.
                return X509ChainStatusFlags.NoError;
            }

            // Only the first status that is not NoError is returned; later ones are not examined.
            // For example, [NoError, PartialChain] yields PartialChain.
            var flags = chain.ChainStatus
                                            .Where(x =>  x.Status != X509ChainStatusFlags.NoError)
                                            .Select(x => x.Status);
            
            if (flags.Any())
            {
                return flags.First();
            }

            return X509ChainStatusFlags.NoError;
        }
        #endregion

        #region IX509CertificateValidator implementation
        public bool Validate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors)
        {
            if (m_appState.AppOptions.NotValidateSslCert)
            {
                return true;
            }

            var flag = _Validate(chain);
            // PartialChain is tolerated here, so such a chain still moves on to the policy-error
            // check instead of being rejected.
            if (flag != X509ChainStatusFlags.NoError && flag != X509ChainStatusFlags.PartialChain)
            {
                Logger.WriteInfo("Invalid X509Certificate chain: " + flag);
                return false;
            }

            // Even with an accepted chain, any policy error flag rejects. So the result is true
            // only when the chain check passes and sslpolicyerrors is None.
            if (sslpolicyerrors != SslPolicyErrors.None)
            {
                Logger.WriteInfo("Ssl policy errors: " + sslpolicyerrors);
                return false;
            }

            return true;
        }
        #endregion
    }
}

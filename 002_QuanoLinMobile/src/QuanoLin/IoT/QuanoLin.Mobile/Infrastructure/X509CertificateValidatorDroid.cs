/*
 * Decides whether a server certificate is accepted. An app option can skip checking entirely.
 * Otherwise any policy error rejects it, and a passing certificate still needs the handshake
 * validator to report Ok for the user registration address built from the injected settings and
 * options.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Com.Calvidex.Utils.Net.Ssl;

using UtilsLite;
using UtilsLite.Patterns;

using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;

namespace QuanoLin.Mobile.Infrastructure
{
    public class X509CertificateValidatorDroid : IX509CertificateValidator
    {
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();

        public X509CertificateValidatorDroid()
        {
        }

        public bool Validate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors)
        {
            if (AppState.Ref.AppOptions.NotValidateSslCert)
            {
                // Debug code: in order to avoid the server certificate validation
                return true;
            }

            // Policy errors reject at once, so the slower handshake check runs only for
            // certificates the platform already accepted.
            if (sslpolicyerrors != SslPolicyErrors.None)
            {
                return false;
            }

            var uriBuilder = new UriBuilder(AppSettings.Ref.UserRegistrationUrl(AppState.Ref.AppOptions));
            // Only port 80 is rewritten to 443, for example `host:80` becomes `host:443`; any
            // other port is kept unchanged.
            if (uriBuilder.Port == 80)
            {
                uriBuilder.Port = 443;
            }

            const int timeout = 10000;
            return m_validator.Validate(uriBuilder.ToString(), timeout) == SslHandshakeValidationResult.Ok;
        }

        private readonly SslHandshakeValidator m_validator = new SslHandshakeValidator();
    }
}

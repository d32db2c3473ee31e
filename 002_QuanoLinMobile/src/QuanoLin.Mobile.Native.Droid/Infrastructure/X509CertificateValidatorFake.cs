/*
 * Certificate validator that returns true for every certificate, whatever the chain or the SSL
 * policy errors.
 */
using QuanoLin.Mobile.Core;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace QuanoLin.Mobile.Infrastructure
{
    public class X509CertificateValidatorFake : IX509CertificateValidator
    {
        public bool Validate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors)
        {
            return true;
        }
    }
}

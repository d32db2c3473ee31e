// Stand-in for Com.Calvidex.Utils.Net.Ssl (the maker's Android SSL library): a real TLS handshake with the server of the
// URL, checked against the machine's trusted certificates (nothing is let through that would not be on a phone).
using System;
using System.Net.Security;
using System.Net.Sockets;

namespace Com.Calvidex.Utils.Net.Ssl
{
    public enum SslHandshakeValidationResult
    {
        Ok = 0,
        Failed = 1,
    }

    public class SslHandshakeValidator : Java.Lang.Object
    {
        public SslHandshakeValidationResult Validate(string url, int timeout)
        {
            try
            {
                var uri = new Uri(url);
                using (var client = new TcpClient())
                {
                    if (!client.ConnectAsync(uri.Host, uri.Port).Wait(timeout))
                    {
                        return SslHandshakeValidationResult.Failed;
                    }
                    using (var ssl = new SslStream(client.GetStream(), false))
                    {
                        if (!ssl.AuthenticateAsClientAsync(uri.Host).Wait(timeout))
                        {
                            return SslHandshakeValidationResult.Failed;
                        }
                        return ssl.IsAuthenticated ? SslHandshakeValidationResult.Ok : SslHandshakeValidationResult.Failed;
                    }
                }
            }
            catch (Exception)
            {
                return SslHandshakeValidationResult.Failed;
            }
        }
    }
}

// A stand-in for the maker's cloud: a proxy endpoint on this machine. The phone's network settings point at it
// (https_proxy), it answers each CONNECT with a TLS tunnel under a certificate of its own authority (which the phone
// trusts through SSL_CERT_FILE) and serves the HTTP requests that come through the tunnel. Beside it, CloudFtp: the
// FTP server the app's diagnostics upload to (FubarDev.FtpServer on a folder).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FubarDev.FtpServer;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;

namespace QuanoLin.Cloud
{
    /// <summary>One request that came through: method, path (with its query), headers and body</summary>
    public class CloudRequest
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body { get; set; }
    }

    public class CloudServer : IDisposable
    {
        private readonly TcpListener m_listener;
        private readonly X509Certificate2 m_authority;
        private readonly ConcurrentDictionary<string, X509Certificate2> m_certificates = new ConcurrentDictionary<string, X509Certificate2>();
        private readonly Func<CloudRequest, (int Status, string Body)> m_handler;

        public CloudServer(Func<CloudRequest, (int Status, string Body)> handler, int port = 0)
        {
            m_handler = handler;
            using (var key = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=QuanoLin cloud stand-in", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign, true));
                m_authority = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            }
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            _ = _AcceptAsync();
        }

        /// <summary>The address the phone's https_proxy setting names</summary>
        public string ProxyAddress => "http://127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port;

        /// <summary>The authority the phone trusts (PEM), through SSL_CERT_FILE</summary>
        public string AuthorityPem => m_authority.ExportCertificatePem();

        public void Dispose() => m_listener.Stop();

        private async Task _AcceptAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await m_listener.AcceptTcpClientAsync();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    return;
                }
                _ = Task.Run(() => _ServeAsync(client));
            }
        }

        private async Task _ServeAsync(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    var first = HttpHead.ReadLine(stream);
                    if (first != null && first.StartsWith("CONNECT "))
                    {
                        // Unlike a real HTTPS proxy, which opens a tunnel to the named host and
                        // relays bytes, this one ends the tunnel itself. It presents a certificate
                        // for that host signed by its own authority and answers the requests with
                        // the handler, so any host the phone names reaches the handler.
                        var host = first.Split(' ')[1].Split(':')[0];
                        while (!string.IsNullOrEmpty(HttpHead.ReadLine(stream)))
                        {
                        }
                        var established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                        await stream.WriteAsync(established, 0, established.Length);
                        var tls = new SslStream(stream);
                        await tls.AuthenticateAsServerAsync(m_certificates.GetOrAdd(host, _CertificateFor));
                        stream = tls;
                        first = HttpHead.ReadLine(stream);
                    }
                    // Requests that arrive without a CONNECT are not forwarded as a proxy would
                    // forward them. They go to the handler too.
                    while (!string.IsNullOrEmpty(first))
                    {
                        await _AnswerAsync(stream, first);
                        first = HttpHead.ReadLine(stream);
                    }
                }
                catch (IOException)
                {
                }
                catch (System.Security.Authentication.AuthenticationException)
                {
                }
            }
        }

        private async Task _AnswerAsync(Stream stream, string requestLine)
        {
            var words = requestLine.Split(' ');
            var request = new CloudRequest { Method = words[0], Path = words[1] };
            HttpHead.ReadHeaders(stream, request.Headers);
            // Only a Content-Length body is read here. A request sent with chunked transfer coding
            // is not decoded, unlike an HTTP/1.1 server.
            var body = new byte[request.Headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
            for (int read = 0; read < body.Length;)
            {
                read += await stream.ReadAsync(body, read, body.Length - read);
            }
            request.Body = Encoding.UTF8.GetString(body);

            (int Status, string Body) answer;
            lock (m_handler)
            {
                answer = m_handler(request);
            }
            Console.WriteLine("{0} {1} -> {2}", request.Method, request.Path, answer.Status);

            var content = Encoding.UTF8.GetBytes(answer.Body ?? string.Empty);
            var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + answer.Status + " " + (HttpStatusCode)answer.Status + "\r\n" +
                                               "Content-Type: application/json; charset=utf-8\r\nContent-Length: " + content.Length + "\r\n\r\n");
            await stream.WriteAsync(head, 0, head.Length);
            await stream.WriteAsync(content, 0, content.Length);
            await stream.FlushAsync();
        }

        private X509Certificate2 _CertificateFor(string host)
        {
            using (var key = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddDnsName(host);
                request.CertificateExtensions.Add(names.Build());
                var serial = BitConverter.GetBytes(DateTime.UtcNow.Ticks);
                using (var certificate = request.Create(m_authority, m_authority.NotBefore, m_authority.NotAfter, serial).CopyWithPrivateKey(key))
                {
                    return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
                }
            }
        }

    }

    /// <summary>The FTP server of the diagnostics' uploads, on this machine: anonymous users, files under a folder</summary>
    public class CloudFtp : IDisposable
    {
        private readonly ServiceProvider m_services;
        private readonly IFtpServerHost m_host;

        public CloudFtp(string folder, int port)
        {
            Directory.CreateDirectory(folder);
            var services = new ServiceCollection();
            services.Configure<DotNetFileSystemOptions>(x => x.RootPath = folder);
            services.Configure<FtpServerOptions>(x =>
            {
                x.ServerAddress = "127.0.0.1";
                x.Port = port;
            });
            services.AddFtpServer(x => x.UseDotNetFileSystem().EnableAnonymousAuthentication());
            m_services = services.BuildServiceProvider();
            m_host = m_services.GetRequiredService<IFtpServerHost>();
            m_host.StartAsync(CancellationToken.None).Wait();
            Port = m_services.GetRequiredService<IFtpServer>().Port;
        }

        public int Port { get; }

        public void Dispose()
        {
            m_host.StopAsync(CancellationToken.None).Wait();
            m_services.Dispose();
        }
    }
}

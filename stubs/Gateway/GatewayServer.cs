// A stand-in for the gateway device: the way the phone reaches it on this machine. The phone's http_proxy setting points the
// app's plain HTTP here; the Android stand-in tells, in each request, the WiFi network the phone sends it over (X-Wifi-Network),
// as a network tells which device a request comes from. A request the gateway does not answer (not over its access point,
// or for the internet) gets the connection closed without an answer. The phone's WiFi scan asks the address itself which
// access points are in range (GET /accesspoints): the gateway's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using QuanoLin.Cloud;

namespace QuanoLin.Gateway
{
    public class GatewayServer : IDisposable
    {
        private readonly TcpListener m_listener;
        private readonly Gateway m_gateway;

        public GatewayServer(Gateway gateway, int port = 0)
        {
            m_gateway = gateway;
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            _ = _AcceptAsync();
        }

        /// <summary>The address the phone's http_proxy setting names</summary>
        public string ProxyAddress => "http://127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port;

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
                catch (Exception e) when (e is ObjectDisposedException || e is SocketException)
                {
                    return;
                }
                _ = Task.Run(() => _Serve(client));
            }
        }

        private void _Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    string first;
                    while (!string.IsNullOrEmpty(first = HttpHead.ReadLine(stream)))
                    {
                        var target = first.Split(' ')[1];
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        HttpHead.ReadHeaders(stream, headers);
                        var answer = target == "/accesspoints"
                            ? (200, m_gateway.AccessPoint + "\n")
                            : m_gateway.Answer(headers.GetValueOrDefault("X-Wifi-Network"), new Uri(target));
                        if (target != "/accesspoints")
                        {
                            Console.WriteLine("{0} {1} over {2} -> {3}", first.Split(' ')[0], target, headers.GetValueOrDefault("X-Wifi-Network"),
                                              answer == null ? "no answer" : answer.Value.Item1.ToString());
                        }
                        if (answer == null)
                        {
                            return;
                        }
                        var content = Encoding.UTF8.GetBytes(answer.Value.Item2);
                        var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + answer.Value.Item1 + " " + (HttpStatusCode)answer.Value.Item1 + "\r\n" +
                                                           "Content-Type: text/" + (target.EndsWith(".xml") ? "xml" : target == "/accesspoints" ? "plain" : "html") +
                                                           "; charset=utf-8\r\nContent-Length: " + content.Length + "\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(content, 0, content.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }
}

/*
 * Tests the mobile cloud proxies end to end over real HTTP. A static constructor registers proxy
 * settings that get their base URL through a lambda over a static field. Each test creates a
 * LoopbackCloud, which picks a free port, sets that field, and answers every request with a status
 * and body chosen by the test while recording its method, path, token header and body. The proxies
 * are then called with a ten-second cancellation token, and assertions check both the parsed
 * result and what reached the listener. Connectivity and token renewal are faked by shared static
 * instances, so any test that changes one must restore it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Infrastructure;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite;
using UtilsLite.Serialization;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>Part 004: the cloud proxies over HTTP, against a loopback listener standing in for the cloud.</summary>
    public class CloudProxyTests
    {
        #region Services, registered as MyApplication does (TestContainer and below)

        /// <summary>
        /// Set by each LoopbackCloud constructor. The settings lambda reads it whenever it is
        /// called, so a proxy used after a cloud is created reaches that cloud's port.
        /// </summary>
        private static string ms_baseUrl;
        private static readonly FakeConnectivityChecker ms_connectivity = new FakeConnectivityChecker();
        private static readonly FakeRenewalService      ms_renewal      = new FakeRenewalService();

        static CloudProxyTests()
        {
            // the JSON registries and the converter: TestContainer; the cloud is the loopback one below
            var container = TestContainer.Container;
            // The base URL is a delegate because the port is only known once a LoopbackCloud
            // exists. "/api" is appended here, which is why every expected path starts with /api.
            container.Register<IProxySettings, ProxySettings>(_ => new ProxySettings(() => ms_baseUrl + "/api", "QuanoLinTests"), eReuse.PerApp);
            container.Register<IRestMethodFactory, RestMethodFactory>(_ => new RestMethodFactory(), eReuse.PerApp);
            // Each factory returns the shared static fake, so tests change and inspect the same
            // instance the proxies resolve.
            container.Register<IConnectivityChecker, FakeConnectivityChecker>(_ => ms_connectivity, eReuse.PerApp);
            container.Register<IAuthTokenRenewalService, FakeRenewalService>(_ => ms_renewal, eReuse.PerApp);
        }

        private class FakeConnectivityChecker : IConnectivityChecker
        {
            /// <summary>
            /// Set to false to simulate a missing network; it must be set back to true because
            /// every test shares this instance.
            /// </summary>
            public bool Reachable = true;

            public bool IsInternetReachable() => Reachable;
        }

        private class FakeRenewalService : IAuthTokenRenewalService
        {
            /// <summary>
            /// Counts calls across the whole run, so tests compare it with a snapshot taken before
            /// the call rather than with a fixed number.
            /// </summary>
            public int Calls;

            public Task<string> TryRenewAsync(string userName, CancellationToken cancellationToken)
            {
                Calls++;
                // Every call yields "token-2", the one token the expiry test's cloud accepts.
                return Task.FromResult("token-2");
            }
        }

        #endregion

        #region The loopback cloud

        private class Request
        {
            public string Method, Path, Token, Body;
        }

        /// <summary>Answers each request on 127.0.0.1 with (status, body) from the test and records it.</summary>
        private sealed class LoopbackCloud : IDisposable
        {
            private readonly HttpListener m_listener = new HttpListener();
            public readonly List<Request> Requests = new List<Request>();

            public LoopbackCloud(Func<Request, (int Status, string Body)> answer)
            {
                // Binding port 0 lets the OS choose a free loopback port. The probe is stopped at
                // once so HttpListener can bind that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                ms_baseUrl = "http://127.0.0.1:" + port;
                // HttpListener prefixes must end with a slash.
                m_listener.Prefixes.Add(ms_baseUrl + "/");
                m_listener.Start();
                Task.Run(async () =>
                {
                    // Dispose closes the listener, which makes the pending GetContextAsync fail
                    // and ends this loop.
                    while (m_listener.IsListening)
                    {
                        var ctx = await m_listener.GetContextAsync();
                        var request = new Request
                        {
                            Method = ctx.Request.HttpMethod,
                            Path   = ctx.Request.Url.AbsolutePath,
                            Token  = ctx.Request.Headers["ar.authToken"],
                            Body   = new StreamReader(ctx.Request.InputStream).ReadToEnd(),
                        };
                        // The listener task adds entries here while the test thread reads the
                        // list.
                        lock (Requests)
                            Requests.Add(request);
                        // The answer receives the recorded request, so a test can choose the
                        // status by token, as the expiry test does.
                        var (status, body) = answer(request);
                        var bytes = Encoding.UTF8.GetBytes(body);
                        ctx.Response.StatusCode = status;
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        // Closing sends the response and finishes this request before the loop
                        // waits for the next one.
                        ctx.Response.Close();
                    }
                });
            }

            public void Dispose() => m_listener.Close();
        }

        /// <summary>
        /// A call that hangs is cancelled after ten seconds and fails the test instead of blocking
        /// it.
        /// </summary>
        private static CancellationToken _Bounded() => new CancellationTokenSource(TimeSpan.FromSeconds(10)).Token;

        #endregion

        [Fact]
        public async Task Login_PostsTheCredentials_AndParsesTheLoginResult()
        {
            using (var cloud = new LoopbackCloud(r => (200, "{\"token\":\"token-1\"}")))
            {
                var result = await new AccountProxy().Login("anna@example.com", "secret", false, false, _Bounded());

                Assert.True(result.Success);
                Assert.Equal(HttpStatusCode.OK, result.StatusCode);
                Assert.Equal("token-1", result.Result.AuthToken);
                var request = Assert.Single(cloud.Requests);
                Assert.Equal("POST", request.Method);
                Assert.Equal("/api/v2/accounts/login", request.Path);
                // Login must not send the ar.authToken header; the Headers indexer gives null when
                // the header is absent.
                Assert.Null(request.Token);
                Assert.Contains("\"usr\":\"anna@example.com\"", request.Body);
                Assert.Contains("\"pwd\":\"secret\"", request.Body);
            }
        }

        [Fact]
        public async Task MobileAppLogin_PutsEachCredentialInItsOwnSegmentOfTheRoute()
        {
            using (var cloud = new LoopbackCloud(r => (200, "\"token-1\"")))
            {
                await new MobileAppProxy().Login("anna@example.com", "p/ss?w#rd", false, _Bounded());

                var request = Assert.Single(cloud.Requests);
                // Splitting "/api/account/login/..." on '/' gives a leading empty string. Each
                // segment is unescaped here, so the '/', '?' and '#' in the password must arrive
                // percent-encoded inside their own segment. Otherwise the split would yield extra
                // segments, or the query or fragment would be missing from AbsolutePath.
                Assert.Equal(new[] { "", "api", "account", "login", "anna@example.com", "p/ss?w#rd" },
                             Array.ConvertAll(request.Path.Split('/'), Uri.UnescapeDataString));
            }
        }

        [Fact]
        public async Task PlantDataGet_SendsTheToken_AndParsesTheDto()
        {
            using (var cloud = new LoopbackCloud(r => (200, "{\"gw\":\"GW1\",\"on\":true,\"avShw\":3,\"temp\":41.5}")))
            {
                var token = new AuthToken("token-1", "anna@example.com");

                var result = await new PlantDataProxy().GetData(token, "GW1", _Bounded());

                Assert.True(result.Success);
                Assert.Equal("GW1", result.Result.GatewayId);
                Assert.True(result.Result.On);
                Assert.Equal(3, result.Result.AvailableShowers);
                // The JSON number 41.5 in "temp" must come back as the decimal 41.5m.
                Assert.Equal(41.5m, result.Result.WaterTemperature);
                var request = Assert.Single(cloud.Requests);
                Assert.Equal("GET", request.Method);
                Assert.Equal("/api/v2/velis/plantData/GW1", request.Path);
                Assert.Equal("token-1", request.Token);
            }
        }

        [Fact]
        public async Task ExpiredToken_IsRenewedOnce_AndTheCallRetried()
        {
            // the cloud says "token expired" with 405
            using (var cloud = new LoopbackCloud(r => r.Token == "token-2" ? (200, "{\"gw\":\"GW1\"}") : (405, "")))
            {
                var token   = new AuthToken("token-1", "anna@example.com");
                // Snapshot of the shared counter, so counts left by earlier tests don't matter.
                var renewed = ms_renewal.Calls;

                // The first request carries token-1 and gets 405. The wrapper renews once,
                // receives token-2 and retries, and the cloud answers that retry with 200. That
                // gives exactly two recorded requests.
                var result = await new PlantDataProxyWithAuthTokenRenewal(new PlantDataProxy()).GetData(token, "GW1", _Bounded());

                Assert.True(result.Success);
                Assert.Equal("GW1", result.Result.GatewayId);
                Assert.Equal(renewed + 1, ms_renewal.Calls);
                Assert.Equal(new[] { "token-1", "token-2" }, cloud.Requests.ConvertAll(r => r.Token));
            }
        }

        [Fact]
        public async Task UnreachableNetwork_RaisesInternetUnreachable()
        {
            using (var cloud = new LoopbackCloud(r => (200, "{}")))
            {
                // With connectivity reported as false, the proxy throws before sending anything,
                // so the listener records no request.
                ms_connectivity.Reachable = false;
                try
                {
                    await Assert.ThrowsAsync<InternetUnreachableException>(
                        () => new AccountProxy().Login("anna@example.com", "secret", false, false, _Bounded()));
                    Assert.Empty(cloud.Requests);
                }
                finally
                {
                    // Restored in finally so a failing assertion cannot leave the shared checker
                    // unreachable for later tests.
                    ms_connectivity.Reachable = true;
                }
            }

            // reachable, but nobody listens: the cloud is out of reach as well
            await Assert.ThrowsAsync<InternetUnreachableException>(
                () => new AccountProxy().Login("anna@example.com", "secret", false, false, _Bounded()));
        }

        [Fact]
        public async Task ServerError_IsAnUnsuccessfulResult_WithItsStatus()
        {
            using (var cloud = new LoopbackCloud(r => (500, "boom")))
            {
                var token = new AuthToken("token-1", "anna@example.com");

                var result = await new PlantDataProxy().GetData(token, "GW1", _Bounded());

                // A 500 status is returned as an unsuccessful result rather than thrown. Result
                // stays null and the raw body is kept in ResponseContent.
                Assert.False(result.Success);
                Assert.Equal(HttpStatusCode.InternalServerError, result.StatusCode);
                Assert.Null(result.Result);
                Assert.Equal("boom", result.ResponseContent);
            }
        }
    }
}

/*
 * Keeps at most one broker web socket open at a time. ConnectAsync replaces any current socket and
 * starts a background receive loop, Send writes frames through that socket, and DisconnectAsync
 * closes it. m_socket and m_connected are shared by these paths and by the loop. Whichever of
 * DisconnectAsync or the loop's end first finds m_socket still pointing at a socket clears it,
 * disposes it, and raises ConnectionStateChanged. Send is only valid between a completed
 * ConnectAsync and the next disconnect.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Broker;
using JsonGen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Messaging;
using UtilsLite.Patterns;
using UtilsLite.Serialization;

namespace QuanoLin.Mobile.Communications.Broker
{
    /// <summary>
    /// The connection of the app to the broker of the cloud (<see cref="IBrokerConnectionSettings.BrokerUrl"/>) for one
    /// gateway: a web socket that carries <see cref="BrokerMessage"/>s both ways, each as a text frame
    /// <c>{"type": simple name of its class, "message": the message}</c>; a received type is looked up in
    /// <see cref="MessageTypeRegistry"/>, where MyApplication registers the broker messages by simple name.
    /// </summary>
    public class BrokerConnection : DiagnosableObject, IBrokerConnection
    {
        #region Constants
        private const string k_typeKey = "type";
        private const string k_messageKey = "message";
        #endregion

        #region Fields
        /// <summary>
        /// Serialises Send calls, because a ClientWebSocket allows only one send in flight at a
        /// time.
        /// </summary>
        private readonly SemaphoreSlim m_sendLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The current socket. It is null when disconnected, and a new connection replaces it.
        /// </summary>
        private ClientWebSocket m_socket;
        private CancellationTokenSource m_receiveCancellation;
        /// <summary>
        /// Changed only through _SetConnected, so ConnectionStateChanged fires only on real
        /// changes.
        /// </summary>
        private bool m_connected;
        #endregion

        #region Dependencies
        public readonly Injectable<IBrokerConnectionSettings> Settings = new Injectable<IBrokerConnectionSettings>();
        public readonly Injectable<IJsonConverter> JsonConverter = new Injectable<IJsonConverter>();
        #endregion

        #region IBrokerConnection implementation

        public bool Connected
        {
            get { return m_connected; }
        }

        public event EventHandler<EventArgs<bool>> ConnectionStateChanged;
        public event EventHandler<EventArgs<BrokerMessage>> MessageReceived;

        public async Task ConnectAsync(AuthToken authToken, string gatewayId)
        {
            Check.That<PreCondition>().WithId("261210180101").IsNotNull(authToken)
                .WithId("261210180102").IsTrue(authToken.Authenticated)
                .WithId("261210180103").IsNotNullOrEmpty(gatewayId);

            // Closes any previous connection first, so an old receive loop is cancelled before the
            // new socket exists.
            await DisconnectAsync();

            var socket = new ClientWebSocket();
            // The token travels as a header on the opening handshake, not in each frame.
            socket.Options.SetRequestHeader(authToken.HttpHeader, authToken.Value);
            // If the handshake throws, nothing is stored, and the object stays disconnected.
            await socket.ConnectAsync(_SocketUri(gatewayId), CancellationToken.None);

            m_socket = socket;
            m_receiveCancellation = new CancellationTokenSource();
            _SetConnected(true);

            // Not awaited: the async void loop returns at its first await, so ConnectAsync
            // completes once the handshake is done.
            _ReceiveLoop(socket, m_receiveCancellation.Token);
        }

        public async Task DisconnectAsync()
        {
            // Takes the socket and clears the field before any await, so a second call or the
            // receive loop's cleanup finds null and does not dispose it again.
            var socket = m_socket;
            if (socket == null)
                return;

            m_socket = null;
            try
            {
                // Sends a close frame only on an open socket, and does not wait for the peer's
                // reply.
                if (socket.State == WebSocketState.Open)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                }
            }
            finally
            {
                // Runs even if closing throws: it stops the loop, frees the socket and reports
                // disconnected.
                m_receiveCancellation.Cancel();
                socket.Dispose();
                _SetConnected(false);
            }
        }

        public async Task Send<TMessage>(TMessage message) where TMessage : BrokerMessage
        {
            Check.That<PreCondition>().WithId("261210180104").IsNotNull(message);

            var socket = m_socket;
            // Checks both the flag and the local copy, because the loop's cleanup can clear
            // either.
            Check.That<PreCondition>().WithId("261210180105").IsTrue(m_connected && socket != null, "The broker is not connected");

            // The message is turned to JSON text by the converter and then parsed back into a
            // token, so it nests as an object under "message" rather than as a quoted string.
            var frame = new JObject
            {
                [k_typeKey] = message.GetType().Name,
                [k_messageKey] = JToken.Parse(JsonConverter._.ToJsonString(message)),
            };
            var bytes = Encoding.UTF8.GetBytes(frame.ToString(Formatting.None));

            await m_sendLock.WaitAsync();
            try
            {
                // The frame is sent whole, as a single final text message.
                await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            finally
            {
                m_sendLock.Release();
            }
        }

        #endregion

        #region Private methods

        private Uri _SocketUri(string gatewayId)
        {
            var brokerUrl = new Uri(Settings._.BrokerUrl);
            var builder = new UriBuilder(brokerUrl)
            {
                Scheme = brokerUrl.Scheme == Uri.UriSchemeHttp ? "ws" : "wss",
                Port = brokerUrl.IsDefaultPort ? -1 : brokerUrl.Port,
                Query = "gatewayId=" + Uri.EscapeDataString(gatewayId),
            };
            return builder.Uri;
        }

        private async void _ReceiveLoop(ClientWebSocket socket, CancellationToken cancellationToken)
        {
            // Messages longer than 4096 bytes arrive in several chunks, which are gathered in the
            // stream until EndOfMessage.
            var buffer = new byte[4096];
            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    using (var text = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), cancellationToken);
                            text.Write(buffer, 0, result.Count);
                        }
                        while (!result.EndOfMessage);

                        // A close frame from the broker ends the loop, and the cleanup below runs.
                        if (result.MessageType == WebSocketMessageType.Close)
                            break;

                        // A frame that cannot be parsed yields null and is skipped, so the loop
                        // keeps running.
                        var message = _TryParse(Encoding.UTF8.GetString(text.ToArray()));
                        if (message != null)
                        {
                            // Handlers run inside the loop, so an exception they throw reaches the
                            // catch below and ends the connection.
                            MessageReceived?.Invoke(this, new EventArgs<BrokerMessage>(message));
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exc)
            {
                // Any other failure is reported, and control falls through to the cleanup.
                ExceptionManager.Manage(exc);
            }

            // Cleans up only if this socket is still current. After a DisconnectAsync or a new
            // ConnectAsync, those calls own the state, and this loop must not touch the newer
            // socket.
            if (ReferenceEquals(m_socket, socket))
            {
                m_socket = null;
                socket.Dispose();
                _SetConnected(false);
            }
        }

        private BrokerMessage _TryParse(string frameText)
        {
            try
            {
                var frame = JObject.Parse(frameText);
                var typeName = (string)frame[k_typeKey];
                var body = frame[k_messageKey];

                Type type;
                // Drops frames that lack either key, name an unregistered type, or name a type
                // that is not a BrokerMessage.
                if (typeName == null || body == null || !MessageTypeRegistry.TryGetType(typeName, out type)
                    || !typeof(BrokerMessage).IsAssignableFrom(type))
                {
                    Logger.WriteWarning("Broker message ignored: " + frameText);
                    return null;
                }

                var parser = JsonParserRegistry.Parser;
                var json = body.ToString(Formatting.None);
                // Uses the registered JsonGen parser when it supports the type, and Json.NET
                // otherwise.
                return (BrokerMessage)(parser.CanParse(type) ? parser.Parse(json, type) : JsonConvert.DeserializeObject(json, type));
            }
            catch (JsonException exc)
            {
                // Only JSON errors are handled here; any other exception reaches the receive loop
                // and ends it.
                ExceptionManager.Manage(exc);
                return null;
            }
        }

        private void _SetConnected(bool connected)
        {
            if (m_connected == connected)
                return;

            m_connected = connected;
            ConnectionStateChanged?.Invoke(this, new EventArgs<bool>(connected));
        }

        #endregion
    }
}

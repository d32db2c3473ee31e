/*
 * Contract for a broker link: connect with an auth token and a gateway id, disconnect, and send
 * any BrokerMessage subtype. Callers follow the connection state and incoming messages through the
 * two events.
 */
using System.Threading.Tasks;
using BrineNex.Common.Communications.Broker;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Broker
{
    public interface IBrokerConnection
    {
        Task
        ConnectAsync(AuthToken authToken, string gatewayId);

        Task
        DisconnectAsync();

        bool
        Connected
        { get; }

        event System.EventHandler<UtilsLite.EventArgs<bool>>
        ConnectionStateChanged;

        event System.EventHandler<UtilsLite.EventArgs<BrokerMessage>>
        MessageReceived;

        Task
        Send<TMessage>(TMessage message) where TMessage : BrokerMessage;
    }
}

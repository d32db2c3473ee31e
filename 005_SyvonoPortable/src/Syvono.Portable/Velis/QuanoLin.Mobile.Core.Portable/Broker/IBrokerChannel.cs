/*
 * Declares contracts for a message broker link. One side raises events on state changes and
 * incoming messages and sends messages; a separate dialer connects, disconnects and can be paused.
 */
using BrineNex.Common.Communications.Broker;
using System;
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Broker
{
  public interface IBrokerChannel
  {
    /// <summary>
    /// Carries the new open state as a bool payload.
    /// </summary>
    event EventHandler<EventArgs<bool>> ChannelStateChanged;
    event EventHandler<EventArgs<BrokerMessage>> MessageReceived;

		bool Open { get; }

		Task SendMessage(BrokerMessage message);
  }

	public interface IBrokerChannelDialer
	{
			Task ConnectAsync();
			Task DisconnectAsync();
			/// <summary>
			/// Settable pause switch on the dialer.
			/// </summary>
			bool Pause { get; set; }
  }
}

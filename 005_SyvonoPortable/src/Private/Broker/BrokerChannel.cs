/*
 * Exposes the injected broker connection as an IBrokerChannel. Connection state changes and
 * incoming messages are re-raised as ChannelStateChanged and MessageReceived with this channel as
 * sender, and sends go straight to the connection. The constructor subscribes to the connection,
 * so the injected connection must already be available when the channel is created.
 */
using System;
using BrineNex.Common.Communications.Broker;
using QuanoLin.Mobile.Communications.Broker;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using System.Threading.Tasks;

namespace QuanoLin.Mobile.Core.Broker
{

	public class BrokerChannel : DiagnosableObject, IBrokerChannel
	{

		public readonly Injectable<IBrokerConnection> Connection = new Injectable<IBrokerConnection>();

		public BrokerChannel()
		{
			Connection.@_.ConnectionStateChanged += _Handle_Connection_ConnectionStateChanged;
			Connection.@_.MessageReceived += _Handle_Connection_MessageReceived;
		}

		private void _Handle_Connection_MessageReceived(object sender, UtilsLite.EventArgs<BrokerMessage> e)
		{
			// Copying the delegate to a local protects against a subscriber leaving between the
			// check and the call.
			var handler = MessageReceived;
			if (handler != null)
			{
				handler(this, e.Value);
			}
		}

		private void _Handle_Connection_ConnectionStateChanged(object sender, UtilsLite.EventArgs<bool> e)
		{
			var handler = ChannelStateChanged;
			if (handler != null)
			{
				handler(this, e.Value);
			}
		}

		#region Delegates

		public bool Open
		{
			// Open is read live from the connection and is not cached.
			get { return Connection.@_.Connected; }
		}

		public event EventHandler<UtilsLite.EventArgs<bool>> ChannelStateChanged;
		public event EventHandler<UtilsLite.EventArgs<BrokerMessage>> MessageReceived;

		public Task SendMessage(BrokerMessage message)
		{
			// The connection's task is returned unchanged, so callers await the send and see its
			// failures.
			return Connection.@_.Send(message);
		}

		#endregion
	}
}

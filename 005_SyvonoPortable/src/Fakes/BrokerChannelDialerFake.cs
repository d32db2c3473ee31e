/*
 * Does-nothing IBrokerChannelDialer: connect and disconnect return completed tasks, and Pause is
 * only stored.
 */
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Broker
{
	public class BrokerChannelDialerFake : IBrokerChannelDialer
	{
		public Task ConnectAsync()
		{
			return Task.FromResult(0);
		}

		public Task DisconnectAsync()
		{
			return Task.FromResult(0);
		}
		public bool Pause { get; set; }
	}
}

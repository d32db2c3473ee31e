using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Broker
{
	public class BrokerChannelDialerFake : IBrokerChannelDialer
	{
		public Task ConnectAsync()
		{
			return TaskEx.FromResult(0);
		}

		public Task DisconnectAsync()
		{
			return TaskEx.FromResult(0);
		}
		public bool Pause { get; set; }
	}
}

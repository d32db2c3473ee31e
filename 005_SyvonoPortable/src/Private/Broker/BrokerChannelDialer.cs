/*
 * Keeps the broker connection attached to the app's current gateway by retrying on a timer.
 * ConnectAsync only starts the timer. Each tick runs _ConnectImpl, which does nothing in demo mode
 * or while paused. If the connection is already on the same gateway it is kept; otherwise it is
 * dropped, then reopened with the login token when the user is logged in and a gateway id is set.
 * A flag stops ticks from overlapping, and DisconnectAsync waits for that flag to clear before
 * closing the connection.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Communications.Broker;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Threading;

namespace QuanoLin.Mobile.Core.Broker
{
	public class BrokerChannelDialer : DiagnosableObject, IBrokerChannelDialer
	{
		private readonly ITimer m_reconnectTimer;

		private bool m_handlingTimeElapsedEvent;
		private string m_gatewayId;

		public readonly Injectable<IBrokerConnection> Connection = new Injectable<IBrokerConnection>();
		public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
		public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();

		public BrokerChannelDialer()
		{
			// The interval is read from settings once, at construction.
			m_reconnectTimer = new TimerImpl((int)AppSettings.@_.AutoReconnectDelay.TotalMilliseconds);
			m_reconnectTimer.Elapsed += _Handle_ReconnectTimer_Elapsed;
		}

		async Task _ConnectImpl()
		{
			if (!AppState.@_.DemoMode && !Pause)
			{
				var gatewayId = AppState.@_.CurrentGatewayId;
				if (Connection.@_.Connected)
				{
					// m_gatewayId is the gateway of the last successful connect, so a connection
					// that is still up on that gateway is left alone.
					if (gatewayId == m_gatewayId)
					{
						return;
					}
					try
					{
						// A failed disconnect is handled here so the reconnect attempt below still
						// runs.
						await Connection.@_.DisconnectAsync();
					}
					catch (Exception exc)
					{
						ExceptionManager.Manage(exc);
					}
				}

				// When the user is logged out or the gateway id is blank, nothing connects, even
				// if a connection was just dropped.
				if (AppState.@_.AuthToken.Authenticated && !gatewayId.IsNullOrBlank())
				{
					Logger.WriteInfo("Connecting to Broker...");
					try
					{
						await Connection.@_.ConnectAsync(AppState.@_.AuthToken, gatewayId);
						// Connected is checked again because ConnectAsync can complete without a
						// connection. m_gatewayId changes only on success, so the next tick
						// retries.
						if (Connection.@_.Connected)
						{
							m_gatewayId = gatewayId;
							Logger.WriteInfo("Connected with Broker");
						}
						else
						{
							Logger.WriteWarning("Disconnected from Broker");
						}
					}
					catch (Exception exc)
					{
						ExceptionManager.Manage(exc);
						Logger.WriteWarning("Disconnected from Broker");
					}
				}
			}
		}

		private async void _Handle_ReconnectTimer_Elapsed(object sender, EventArgs e)
		{
			// prevent (when need delay above _ConnectImpl) after _ConnectImpl successfully invoke it again
			lock (m_reconnectTimer)
			{
				// The flag is checked and set under the lock, so a tick that arrives while an
				// earlier one is still awaiting returns at once.
				if (m_handlingTimeElapsedEvent)
				{
					return;
				}
				m_handlingTimeElapsedEvent = true;
			}
			try
			{
				await _ConnectImpl();
			}
			finally
			{
				// Cleared in finally so that an exception does not block every later tick.
				m_handlingTimeElapsedEvent = false;
			}
		}

		Task IBrokerChannelDialer.ConnectAsync()
		{
			// Returns at once; the actual connect happens on a timer tick.
			m_reconnectTimer.Start();
			return Task.FromResult(0);
		}

		async Task IBrokerChannelDialer.DisconnectAsync()
		{
			m_reconnectTimer.Stop();
			// Polls every 100 ms until a running tick finishes, so its connect cannot land after
			// this disconnect.
			while (m_handlingTimeElapsedEvent)
			{
				await Task.Delay(100);
			}
			try
			{
				await Connection.@_.DisconnectAsync();
			}
			catch (Exception exc)
			{
				ExceptionManager.Manage(exc);
			}
		}

		#region Delegates

		public bool Pause { get; set; }

		#endregion
	}
}

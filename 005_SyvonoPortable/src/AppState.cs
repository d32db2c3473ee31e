/*
 * Holds the session's login token, user name, options, plant environment and demo flag, and lets
 * readers watch the current gateway. ReadOnlyAppState wraps one AppState and forwards each getter,
 * the snapshot and the gateway event to it, with no setters. Setting PlantEnvironment raises
 * CurrentGatewayChanged only when the new environment's gateway id differs from the current one;
 * clearing it to null raises nothing. Reset restores the token, user name, environment and options
 * and leaves DemoMode as it is.
 */
using QuanoLin.Mobile.Communications;
using UtilsLite;
using UtilsLite.Diagnostics;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core
{

	public class ReadOnlyAppState : IReadOnlyAppState
	{

		private readonly AppState m_appState;

		/// <summary>
		/// The wrapped state is shared: changes made through the AppState show up here at once.
		/// </summary>
		public ReadOnlyAppState(AppState appState)
		{
			Check.That<PreCondition>().WithId("710201001520").IsNotNull(appState);
			m_appState = appState;
		}

		public AuthToken AuthToken
		{
			get { return m_appState.AuthToken; }
		}

		public string UserName
		{
			get { return m_appState.UserName; }
		}

		public bool DemoMode
		{
			get { return m_appState.DemoMode; }
		}

		public IAppOptions AppOptions
		{
			get { return m_appState.AppOptions; }
		}

		public event System.EventHandler CurrentGatewayChanged
		{
			add { m_appState.CurrentGatewayChanged += value; }
			remove { m_appState.CurrentGatewayChanged -= value; }
		}

		public AppStateSnapshot TakeSnapshot()
		{
			return m_appState.TakeSnapshot();
		}

		#region Delegated methods

		public eWheType WheType
		{
			get { return m_appState.WheType; }
		}

		public string CurrentGatewayId
		{
			get { return m_appState.CurrentGatewayId; }
		}

		#endregion

	}

	public class AppState : DiagnosableObject, IReadOnlyAppState
	{

		#region members

		private AuthToken m_authToken;
		private IAppOptions m_appOptions;
		private PlantEnvironment m_plantEnvironment;

		#endregion

		public AppState()
		{
			// Starts from Reset so AuthToken and AppOptions hold their None values instead of
			// null, as their setters require.
			Reset();
		}

		public void Reset()
		{
			AuthToken = AuthToken.None;
			UserName = null;
			m_plantEnvironment = null;
			AppOptions = Core.AppOptions.None;
		}

		public IAppOptions AppOptions
		{
			get { return m_appOptions; }
			set
			{
				Check.That<PreCondition>().WithId("150210172026").IsNotNull(value);
				m_appOptions = value;
			}
		}

		public event System.EventHandler CurrentGatewayChanged;

		public AppStateSnapshot TakeSnapshot()
		{
			// The snapshot is built from the property values at this moment.
			return new AppStateSnapshot(PlantEnvironment, AuthToken, AppOptions, DemoMode);
		}

		#region Delegated methods

		public eWheType WheType
		{
			get
			{
				// With no environment, this returns the helper's Invalid value instead of reading
				// a null environment.
				if (PlantEnvironment == null)
				{
					return EnumHelper<eWheType>.Invalid;
				}
				return PlantEnvironment.WheType;
			}
		}

		public AuthToken AuthToken
		{
			get { return m_authToken; }
			set
			{
				Check.That<PreCondition>().WithId("710201001444").IsNotNull(value);
				m_authToken = value;
			}
		}

		public PlantEnvironment PlantEnvironment
		{
			get { return m_plantEnvironment; }
			set
			{
				if (value == null)
				{
					m_plantEnvironment = null;
					return;
				}

				// The comparison runs before assignment because CurrentGatewayId reads the old
				// environment. Example: no environment gives "", a new one with id "A" differs, so
				// the event fires; setting another environment with "A" does not fire.
				var raiseGatewayChangedEvent = value.CurrentGatewayId != CurrentGatewayId;
				m_plantEnvironment = value;
				if (raiseGatewayChangedEvent)
				{
					// Copying the delegate to a local means a handler removed after the null check
					// cannot cause a null call.
					var handler = CurrentGatewayChanged;
					if (handler != null)
					{
						handler(this, System.EventArgs.Empty);
					}
				}
			}
		}

		public string CurrentGatewayId
		{
			get
			{
				if (m_plantEnvironment == null)
				{
					// Empty rather than null, so the setter's comparison and callers' blank checks
					// work without a null case.
					return string.Empty;
				}
				return m_plantEnvironment.CurrentGatewayId;
			}
		}

		public string UserName { get; set; }

		public bool DemoMode { get; set; }

		#endregion

	}

}

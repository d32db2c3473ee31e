using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Entities;
using System;

namespace QuanoLin.Mobile.Core
{
  public interface IReadOnlyAppState
  {
    /// <summary>
    /// Gets the auth token.
    /// </summary>
    /// <value>The auth token.</value>
    AuthToken AuthToken { get; }

    /// <summary>
    /// Gets the id of selected gateway.
    /// </summary>
    string CurrentGatewayId { get; }
    string UserName { get; }

    bool DemoMode { get; }
    IAppOptions AppOptions { get; }

    event EventHandler CurrentGatewayChanged;

    AppStateSnapshot TakeSnapshot();

    eWheType WheType { get; }
  }
}

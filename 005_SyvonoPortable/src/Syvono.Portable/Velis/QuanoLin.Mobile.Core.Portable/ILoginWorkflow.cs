/*
 * Declares the login workflow and its result codes. Login takes credentials, app version and id.
 * CompleteLogin takes a gateway id. Both are cancellable and return a LoginWorkflowResult.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuanoLin.Mobile.Core
{
  /// <summary>
  /// Members are numbered implicitly from 0, so Success is 0 and MissingPlant is 9. Inserting a
  /// member shifts every later value.
  /// </summary>
  public enum eLoginWorkflowResult
  {
    Success,
    ServerError,
    AuthFailed,
    NoPlants,
    AppRequiresUpgrade,
    MultiPlant,
    BusAccessError,
    GatewayOffline,
    GatewayOffline48H,
    MissingPlant,
  }

  public interface ILoginWorkflow
  {
    Task<LoginWorkflowResult> Login(string usr, string pwd, Version appVersion, string appId, CancellationToken cancellationToken);

    Task<LoginWorkflowResult> CompleteLogin(string gatewayId, CancellationToken token);
  }
}

/*
 * Wraps another plant data proxy and adds one retry per call after an authorization token renewal.
 * Each method forwards its arguments to the wrapped proxy. When the reply's status is
 * MethodNotAllowed, it asks the token to renew through the RenewalService inherited from the base
 * class. If renewal succeeds, it repeats the same call once and returns that call's result, so a
 * second MethodNotAllowed reaches the caller unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications;
using BrineNex.Common.Communications.Models.BX;
using BrineNex.Common.Communications.Models.Velis;
using UtilsLite;
using UtilsLite.Diagnostics;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Communications.Proxies
{
  /// <summary>
  /// Callers can use this in place of the wrapped proxy, since it exposes the same IPlantDataProxy
  /// signatures.
  /// </summary>
  public class PlantDataProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IPlantDataProxy
  {
    /// <summary>
    /// Inner proxy that makes the actual requests; it is set once in the constructor and used by
    /// all five methods.
    /// </summary>
    private readonly IPlantDataProxy m_plantProxy;

    /// <summary>Constructor</summary>
    public PlantDataProxyWithAuthTokenRenewal( IPlantDataProxy plantProxy )
    {
      // The inner proxy must not be null, since every method calls it.
      Check.That<PreCondition>().WithId("150922113930").IsNotNull( plantProxy );

      m_plantProxy = plantProxy;
    }

    public async Task<ProxyResult<PlantDataDTO>> GetData( AuthToken authToken, string gatewayId, CancellationToken cancellationToken )
    {
      var result = await m_plantProxy.GetData( authToken, gatewayId, cancellationToken );
      // The && short-circuits, so renewal is tried only after a MethodNotAllowed reply, and a
      // failed renewal returns that first result as is. Example: a MethodNotAllowed reply followed
      // by a successful renewal leads to a second GetData, and its status is returned even if it
      // is MethodNotAllowed again.
      if ( result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService.Value, cancellationToken ) )
      {
        // The retry passes the same authToken instance that TryRenewAsync was just called on, plus
        // the original cancellation token.
        result = await m_plantProxy.GetData(authToken, gatewayId, cancellationToken);
      }
      return result;
    }

    public async Task<ProxyResult<Null>> SetPlantMode( AuthToken authToken, string gatewayId, eVelisPlantMode mode, eVelisPlantMode oldMode, CancellationToken cancellationToken )
    {
      var result = await m_plantProxy.SetPlantMode( authToken, gatewayId, mode, oldMode, cancellationToken );
      // Same renew-and-retry rule as GetData; both mode and oldMode are resent unchanged.
      if ( result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService.Value, cancellationToken ) )
      {
        result = await m_plantProxy.SetPlantMode( authToken, gatewayId, mode, oldMode, cancellationToken );
      }
      return result;
    }

    public async Task<ProxyResult<Null>> Switch( AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken )
    {
      var result = await m_plantProxy.Switch( authToken, gatewayId, turnOn, cancellationToken );
      // Same single retry; turnOn is resent as given.
      if ( result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService.Value, cancellationToken ) )
      {
        result = await m_plantProxy.Switch( authToken, gatewayId, turnOn, cancellationToken );
      }
      return result;
    }

    public async Task<ProxyResult<Null>> SwitchEco( AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken )
    {
      var result = await m_plantProxy.SwitchEco( authToken, gatewayId, turnOn, cancellationToken );
      // Same single retry as Switch.
      if ( result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService.Value, cancellationToken ) )
      {
        result = await m_plantProxy.SwitchEco( authToken, gatewayId, turnOn, cancellationToken );
      }
      return result;
    }


    public async Task<ProxyResult<Null>> SetRequestedShowers(
              AuthToken authToken,
              string gatewayId,
              int newShowers,
              int oldShowers,
              CancellationToken cancellationToken )
    {
      var result = await m_plantProxy.SetRequestedShowers( 
        authToken, 
        gatewayId, 
        newShowers,
        oldShowers,
        cancellationToken );
      // Same rule; newShowers and oldShowers go to the retry unchanged.
      if ( result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService.Value, cancellationToken ) )
      {
        result = await m_plantProxy.SetRequestedShowers(
        authToken,
        gatewayId,
        newShowers,
        oldShowers,
        cancellationToken );
      }
      // This is either the first result or the retry's result; no second renewal is tried.
      return result;
    }
 
  }
}

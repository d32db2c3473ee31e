/*
 * Sends plant-data reads and changes for one gateway as REST calls. Each method first checks that
 * the token is non-null and authenticated and that the gateway id is non-empty. It then fills the
 * gateway id into a path under v2/velis/slpPlantData, builds a typed rest method through Factory._
 * and returns its Get or Post task without awaiting it. Reads yield a plant-data DTO or a settings
 * dictionary. Writes are typed as Null and post either a bare bool, a caller-built payload or a
 * ChangeValueDTO holding new and old values. The class declares no fields, so its methods can be
 * called in any order.
 */
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Communications.Infrastructure;
using QuanoLin.Mobile.Entities;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Proxies
{
  /// <summary>
  /// Methods are not async, so the Check chain runs at call time, while the request completes only
  /// when the caller awaits the returned task.
  /// </summary>
  public class SlpPlantDataProxy : ProxyBase, ISlpPlantDataProxy
  {
    public Task<ProxyResult<SlpPlantDataDTO>> GetData(AuthToken authToken, string gatewayId,
      CancellationToken cancellationToken)
    {
      // The checks run in order, so authToken.Authenticated is read only after the null check
      // passes; each check carries its own id.
      Check.That().WithId( "170617142359" ).IsNotNull( authToken ).WithId( "170617142401" ).IsTrue( authToken.Authenticated ).WithId( "170617142405" ).IsNotNullOrEmpty( gatewayId );
      // Example: gatewayId "G1" gives "v2/velis/slpPlantData/G1"; the other methods append their
      // own subpath to this same base.
      string url = "v2/velis/slpPlantData/{0}".FormatMe( gatewayId );
      // The type argument sets how the response is read; here it is the whole plant-data DTO,
      // while the write methods use Null.
      var restMethod = Factory._.Create<SlpPlantDataDTO>( url, false );
      return restMethod.ExecuteGetAsync( authToken, cancellationToken );
    }

    public Task<ProxyResult<Null>> Switch( AuthToken authToken, string gatewayId, bool turnOn,
      CancellationToken cancellationToken )
    {
      Check.That().WithId( "181019172814" ).IsNotNull( authToken ).WithId( "181019172823" ).IsTrue( authToken.Authenticated ).WithId( "181019172831" ).IsNotNullOrEmpty( gatewayId );
      string url = "v2/velis/slpPlantData/{0}/switch".FormatMe( gatewayId );
      var restMethod = Factory._.Create<Null>( url, false );
      // turnOn itself is the request body, with no wrapper around it.
      return restMethod.ExecutePostAsync( authToken, turnOn, cancellationToken );
    }

    public Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eSlpPlantMode newMode, eSlpPlantMode oldMode, CancellationToken cancellationToken)
    {
      Check.That().WithId( "181019153151" ).IsNotNull( authToken ).WithId( "181019153154" ).IsTrue( authToken.Authenticated ).WithId( "181019153157" ).IsNotNullOrEmpty( gatewayId );
      string url = "v2/velis/slpPlantData/{0}/plantMode".FormatMe(gatewayId);
      var restMethod = Factory._.Create<Null>(url, false);
      // Both modes are mapped from the entity enum to the DTO enum before wrapping, so the server
      // receives the previous mode alongside the requested one.
      var changedMode = new ChangeValueDTO<eSlpPlantModeDTO>()
       .WithNewValue(EnumMapper.Map(newMode).To<eSlpPlantModeDTO>(false))
       .WithOldValue(EnumMapper.Map(oldMode).To<eSlpPlantModeDTO>(false));
      return restMethod.ExecutePostAsync(authToken, changedMode, cancellationToken);
    }

    public Task<ProxyResult<Null>> SetTemperatures(AuthToken authToken, string gatewayId, ChangeValueDTO<ComfortAndReducedTempDTO> data, CancellationToken cancellationToken)
    {
      // Unlike the other methods here, the payload is also null-checked; it is posted unchanged,
      // exactly as the caller built it.
      Check.That().WithId( "181019160444" ).IsNotNull( authToken ).WithId( "181019160446" ).IsTrue( authToken.Authenticated ).WithId( "181019160449" ).IsNotNullOrEmpty( gatewayId ).WithId( "181019160505" ).IsNotNull( data );
      var url = "v2/velis/slpPlantData/{0}/temperatures".FormatMe( gatewayId );
      var restMethod = Factory._.Create<Null>( url, false );
      return restMethod.ExecutePostAsync( authToken, data, cancellationToken );
    }

    public Task<ProxyResult<Null>> TurnBoostOn(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
    {
      Check.That().WithId( "181019152514" ).IsNotNull( authToken ).WithId( "181019152517" ).IsTrue( authToken.Authenticated ).WithId( "181019152519" ).IsNotNullOrEmpty( gatewayId );
      var url = "v2/velis/slpPlantData/{0}/boost".FormatMe(gatewayId);
      var restMethod = Factory._.Create<Null>(url, false);
      // TurnBoostOff posts to the same boost path; only the body differs, true here and false
      // there.
      return restMethod.ExecutePostAsync(authToken, true, cancellationToken);
    }

    public Task<ProxyResult<Null>> TurnBoostOff(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
    {
      Check.That().WithId( "181019152644" ).IsNotNull( authToken ).WithId( "181019152647" ).IsTrue( authToken.Authenticated ).WithId( "181019152653" ).IsNotNullOrEmpty( gatewayId );
      var url = "v2/velis/slpPlantData/{0}/boost".FormatMe( gatewayId );
      var restMethod = Factory._.Create<Null>( url, false );
      // Posting false to the boost path is the only difference from TurnBoostOn.
      return restMethod.ExecutePostAsync( authToken, false, cancellationToken );
    }

    public Task<ProxyResult<System.Collections.Generic.Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings( AuthToken authToken, string gatewayId, CancellationToken cancellationToken )
    {
      Check.That().WithId( "181019152350" ).IsNotNull( authToken ).WithId( "181019152352" ).IsTrue( authToken.Authenticated ).WithId( "181019152355" ).IsNotNullOrEmpty( gatewayId );
      var url = "v2/velis/slpPlantData/{0}/plantSettings".FormatMe( gatewayId );
      // Reads every setting as a map from setting id to decimal value; SetSettings posts to this
      // same path.
      var restMethod = Factory._.Create<System.Collections.Generic.Dictionary<ePlantSettingIdDTO, decimal>>(url, false);
      return restMethod.ExecuteGetAsync(authToken, cancellationToken);
    }

    public Task<ProxyResult<Null>> SetSettings( AuthToken authToken, string gatewayId, System.Collections.Generic.IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken )
    {
      Check.That().WithId( "181019152340" ).IsNotNull( authToken ).WithId( "181019152343" ).IsTrue( authToken.Authenticated ).WithId( "181019152346" ).IsNotNullOrEmpty( gatewayId );
      var url = "v2/velis/slpPlantData/{0}/plantSettings".FormatMe( gatewayId );
      var restMethod = Factory._.Create<Null>( url, false );
      // Each entry pairs a setting id with its new and old decimal values, and dict is sent as the
      // whole body.
      return restMethod.ExecutePostAsync( authToken, dict, cancellationToken );
    }

    public Task<ProxyResult<Null>> SetOperativeMode( AuthToken authToken, string gatewayId, eSlpOperativeMode newMode, eSlpOperativeMode oldMode, CancellationToken cancellationToken )
    {
      Check.That().WithId( "181019152928" ).IsNotNull( authToken ).WithId( "181019152931" ).IsTrue( authToken.Authenticated ).WithId( "181019152934" ).IsNotNullOrEmpty( gatewayId );
      string url = "v2/velis/slpPlantData/{0}/operativeMode".FormatMe( gatewayId );
      var restMethod = Factory._.Create<Null>( url, false );
      // Uses the same entity-to-DTO enum mapping as SetPlantMode, here for operative modes.
      var changedMode = new ChangeValueDTO<eSlpOperativeModeDTO>().WithNewValue( EnumMapper.Map( newMode ).To<eSlpOperativeModeDTO>(false) ).WithOldValue( EnumMapper.Map( oldMode ).To<eSlpOperativeModeDTO>(false) );
      return restMethod.ExecutePostAsync( authToken, changedMode, cancellationToken );
    }

    public Task<ProxyResult<Null>> SetHoliday( AuthToken authToken, string gatewayId, System.DateTime? newValue, System.DateTime? oldValue, CancellationToken cancellationToken )
    {
      Check.That().WithId( "181019160818" ).IsNotNull( authToken ).WithId( "181019160820" ).IsTrue( authToken.Authenticated ).WithId( "181019160823" ).IsNotNullOrEmpty( gatewayId );
      string url = "v2/velis/slpPlantData/{0}/holiday".FormatMe( gatewayId );
      var restMethod = Factory._.Create<Null>( url, false );
      // Null new or old dates go into the DTO as they are, so an absent date is sent as null
      // rather than replaced.
      var changedModel = new ChangeValueDTO<System.DateTime?>().WithNewValue( newValue ).WithOldValue( oldValue );
      return restMethod.ExecutePostAsync( authToken, changedModel, cancellationToken );
    }
  }
}

/*
 * Wraps the v2/velis/sePlantData endpoints for one gateway: GETs for the plant data and the plant
 * settings, and POSTs that change temperature, boost temperature, settings, mode and on/off state.
 * Every method first checks that the token is non-null and authenticated and that the gateway id
 * is non-empty, then fills the gateway id into the route with FormatMe and runs it through the
 * shared Factory. Most change requests send the new and the previous value together in a
 * ChangeValueDTO. The settings POST sends a caller-built dictionary of such pairs, and Switch
 * sends a bare boolean.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Proxies
{
   public class SePlantDataProxy : ProxyBase, ISePlantDataProxy
   {
      public Task<ProxyResult<SePlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("170617142359").IsNotNull(authToken)
            .WithId("170617142401").IsTrue(authToken.Authenticated)
            .WithId("170617142405").IsNotNullOrEmpty(gatewayId);

         // The {0} placeholder takes the gateway id, so gateway "G1" gives
         // "v2/velis/sePlantData/G1".
         var query = "v2/velis/sePlantData/{0}".FormatMe(gatewayId);
         return Factory.Value.Create<SePlantDataDTO>(query).ExecuteGetAsync(authToken, cancellationToken);
      }

      public Task<ProxyResult<Null>> SetRequestedTemperature(AuthToken authToken, string gatewayId, decimal newTemperature, decimal oldTemperature, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("170617142342").IsNotNull(authToken)
            .WithId("170617142339").IsTrue(authToken.Authenticated)
            .WithId("170617142335").IsNotNullOrEmpty(gatewayId);

         var method = Factory.Value.Create<Null>("v2/velis/sePlantData/{0}/temperature".FormatMe(gatewayId));

         // Both values travel together; raising the temperature from 50 to 55 sends new value 55
         // and old value 50.
         var param = new ChangeValueDTO<decimal>()
            .WithNewValue(newTemperature)
            .WithOldValue(oldTemperature);

         return method.ExecutePostAsync(authToken, param, cancellationToken);
      }

      public Task<ProxyResult<Null>> SetRequestedBoostTemperature(AuthToken authToken, string gatewayId, decimal newTemperature, decimal oldTemperature, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("170619150944").IsNotNull(authToken)
            .WithId("170619150947").IsTrue(authToken.Authenticated)
            .WithId("170619150950").IsNotNullOrEmpty(gatewayId);

         // Same request shape as SetRequestedTemperature; only the route ending
         // "/boostTemperature" differs.
         var method = Factory.Value.Create<Null>("v2/velis/sePlantData/{0}/boostTemperature".FormatMe(gatewayId));

         var param = new ChangeValueDTO<decimal>()
            .WithNewValue(newTemperature)
            .WithOldValue(oldTemperature);

         return method.ExecutePostAsync(authToken, param, cancellationToken);
      }

      public Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
      {
         // These three precondition ids are the same as in GetData, so a failure id alone does not
         // tell which of the two methods raised it.
         Check.That<PreCondition>()
            .WithId("170617142359").IsNotNull(authToken)
            .WithId("170617142401").IsTrue(authToken.Authenticated)
            .WithId("170617142405").IsNotNullOrEmpty(gatewayId);

         var query = "v2/velis/sePlantData/{0}/plantSettings".FormatMe(gatewayId);
         // The response maps each setting id to its decimal value.
         return Factory.Value.Create<Dictionary<ePlantSettingIdDTO, decimal>>(query).ExecuteGetAsync(authToken, cancellationToken);
      }

      public Task<ProxyResult<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("170626152825").IsNotNull(authToken)
            .WithId("170626152829").IsTrue(authToken.Authenticated)
            .WithId("170626152832").IsNotNullOrEmpty(gatewayId);

         // This is the same route as GetSettings; using POST here instead of GET is what makes the
         // call a write rather than a read.
         var query = "v2/velis/sePlantData/{0}/plantSettings".FormatMe(gatewayId);
         // The dictionary is posted as it stands, with each setting id paired with its own new and
         // old value.
         return Factory.Value.Create<Null>(query).ExecutePostAsync(authToken, dict, cancellationToken);
      }

      public Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eSePlantMode newMode, eSePlantMode oldMode, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("170617142215").IsNotNull(authToken)
            .WithId("170617142218").IsTrue(authToken.Authenticated)
            .WithId("170617142221").IsNotNullOrEmpty(gatewayId);

         var method = Factory.Value.Create<Null>("v2/velis/sePlantData/{0}/mode".FormatMe(gatewayId));

         // The same generic change DTO is used here with the mode enum instead of a decimal.
         var param = new ChangeValueDTO<eSePlantMode>()
            .WithNewValue(newMode)
            .WithOldValue(oldMode);

         return method.ExecutePostAsync(authToken, param, cancellationToken);
      }

      public Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("170617142100").IsNotNull(authToken)
            .WithId("170617142103").IsTrue(authToken.Authenticated)
            .WithId("170617142106").IsNotNullOrEmpty(gatewayId);

         var query = "v2/velis/sePlantData/{0}/switch".FormatMe(gatewayId);
         // The boolean itself is the POST payload, with no previous value sent.
         return Factory.Value.Create<Null>(query).ExecutePostAsync(authToken, turnOn, cancellationToken);
      }
   }
}

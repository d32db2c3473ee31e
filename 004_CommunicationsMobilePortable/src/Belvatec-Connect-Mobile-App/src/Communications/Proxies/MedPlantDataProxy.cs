/*
 * Builds REST calls for one plant's data on the v2/velis/medPlantData endpoints, addressed by
 * gateway id. Every method first checks its preconditions: a non-null, already authenticated token
 * and a non-empty gateway id. It then puts the gateway id into the endpoint path, gets a REST
 * method from the inherited Factory and returns its task without awaiting it. Reads use GET, and
 * every change is a POST whose body is a bool, a DTO or a dictionary. The class keeps no state of
 * its own beyond what it uses from ProxyBase.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Communications.Infrastructure.Extensions;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class MedPlantDataProxy : ProxyBase, IMedPlantDataProxy
    {
        public Task<ProxyResult<MedPlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            // A failed check stops the call before any endpoint is built, so an unauthenticated
            // token never reaches the network.
            Check.That<PreCondition>()
                .WithId("170711124539").IsNotNull(authToken)
                .WithId("170711124542").IsTrue(authToken.Authenticated)
                .WithId("170711124545").IsNotNullOrEmpty(gatewayId, true);
            string endPoint = "v2/velis/medPlantData/{0}".FormatMe(gatewayId);
            var restMethod = Factory.Create<MedPlantDataDTO>(endPoint);
            // The task is returned unawaited, so the caller sees the GET's completion and
            // cancellation directly.
            return restMethod.ExecuteGetAsync(authToken, cancellationToken);
        }

        public Task<ProxyResult<Null>> SwitchEco(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("170711124835").IsNotNull(authToken)
                .WithId("170711124838").IsTrue(authToken.Authenticated)
                .WithId("170711124842").IsNotNullOrEmpty(gatewayId, true);
            string endPoint = "v2/velis/medPlantData/{0}/switchEco".FormatMe(gatewayId);
            var restMethod = Factory.Create<Null>(endPoint);

            // A bare bool is the whole POST body; only the path distinguishes this call from
            // SwitchPowerOption and Switch, which send the same shape.
            return restMethod.ExecutePostAsync(authToken, turnOn, cancellationToken);
        }

        public Task<ProxyResult<Null>> SwitchPowerOption(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("190118103038").IsNotNull(authToken)
                .WithId("190118103042").IsTrue(authToken.Authenticated)
                .WithId("190118103045").IsNotNullOrEmpty(gatewayId, true);
            string endPoint = "v2/velis/medPlantData/{0}/switchPowerOption".FormatMe(gatewayId);
            var restMethod = Factory.Create<Null>(endPoint);

            return restMethod.ExecutePostAsync(authToken, turnOn, cancellationToken);
        }

        public Task<ProxyResult<Null>> SetRequestedTemperature(AuthToken authToken, string gatewayId, decimal newTemperature, decimal oldTemperature, bool ecoActive, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("170711124625").IsNotNull(authToken)
                .WithId("170711124628").IsTrue(authToken.Authenticated)
                .WithId("170711124631").IsNotNullOrEmpty(gatewayId, true);

            var restMethod = Factory.Create<Null>("v2/velis/medPlantData/{0}/temperature".FormatMe(gatewayId));
            // The body carries the old temperature and the eco flag alongside the new value, not
            // just the target temperature.
            var dto = new ChangeMedTemperatureDTO().WithEcoActive(ecoActive).WithNewValue(newTemperature).WithOldValue(oldTemperature);
            return restMethod.ExecutePostAsync(authToken, dto, cancellationToken);
        }

        public Task<ProxyResult<Dictionary<ePlantSettingIdDTO,decimal>>> GetSettings(AuthToken authToken, string gatewayId, eWheTypeDTO wheTypeDTO, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("170711124901").IsNotNull(authToken)
                .WithId("170711124904").IsTrue(authToken.Authenticated)
                .WithId("170711124907").IsNotNullOrEmpty(gatewayId, true);
            string endPoint = "v2/velis/medPlantData/{0}/plantSettings".FormatMe(gatewayId);

            // The query string built from WheType(wheTypeDTO) is appended to the path, so
            // different type values give different GET URLs for the same gateway.
            var qsb = QueryStringBuilder().WheType(wheTypeDTO);
            endPoint += qsb.ToString();
            // The response is read as a map from setting id to decimal value.
            var restMethod = Factory.Create<Dictionary<ePlantSettingIdDTO,decimal>>(endPoint);

            return restMethod.ExecuteGetAsync(authToken, cancellationToken);
        }

        public Task<ProxyResult<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("170711124913").IsNotNull(authToken)
                .WithId("170711124916").IsTrue(authToken.Authenticated)
                .WithId("170711124920").IsNotNullOrEmpty(gatewayId, true);
            string endPoint = "v2/velis/medPlantData/{0}/plantSettings".FormatMe(gatewayId);
            var restMethod = Factory.Create<Null>(endPoint);

            // This POST goes to the same plantSettings path that GetSettings reads; each entry
            // pairs a setting id with its change value, and the caller's dictionary is sent as
            // given.
            return restMethod.ExecutePostAsync(authToken, dict, cancellationToken);
        }

        public Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eMedPlantMode newMode, eMedPlantMode oldMode, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("170711124925").IsNotNull(authToken)
                .WithId("170711124928").IsTrue(authToken.Authenticated)
                .WithId("170711124931").IsNotNullOrEmpty(gatewayId, true);
            var restMethod = Factory.Create<Null>("v2/velis/medPlantData/{0}/mode".FormatMe(gatewayId));

            // As with temperature, the mode change sends both the new and the old value.
            var dto = new ChangeValueDTO<eMedPlantMode>().WithNewValue(newMode).WithOldValue(oldMode);
            return restMethod.ExecutePostAsync(authToken, dto, cancellationToken);
        }

        public Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("170711124936").IsNotNull(authToken)
                .WithId("170711124939").IsTrue(authToken.Authenticated)
                .WithId("170711124942").IsNotNullOrEmpty(gatewayId, true);
            string endPoint = "v2/velis/medPlantData/{0}/switch".FormatMe(gatewayId);
            var restMethod = Factory.Create<Null>(endPoint);

            // This uses the same POST shape as SwitchEco and SwitchPowerOption, on the plain
            // switch path.
            return restMethod.ExecutePostAsync(authToken, turnOn, cancellationToken);
        }
    }
}

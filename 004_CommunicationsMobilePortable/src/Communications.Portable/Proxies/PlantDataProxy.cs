/*
 * Reads and changes the state of a plant reached through a gateway. Every call requires a
 * non-null, authenticated token and a gateway id, and targets an address under
 * v2/velis/plantData/{gatewayId}: GetData reads it with GET, and the other calls POST to a
 * sub-path (mode, switch, switchEco, showers). Changes of mode and shower count send both the new
 * and old values in a ChangeValueDTO, while the two switches post a bare bool.
 */
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.Communications.Utility;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Communications.Proxies
{
	public class PlantDataProxy : ProxyBase, IPlantDataProxy
	{
		public Task<ProxyResult<PlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201001409").IsNotNull(authToken)
				.WithId("710201001410").IsTrue(authToken.Authenticated)
				.WithId("710201001411").IsNotNullOrEmpty(gatewayId, true);

			// FormatMe fills {0} with the gateway id, so gateway "gw1" gives
			// v2/velis/plantData/gw1.
			var addr = "v2/velis/plantData/{0}".FormatMe(gatewayId);

			return Factory.Value
						.Create<PlantDataDTO>(addr)
						.ExecuteGetAsync(authToken, cancellationToken);
		}

		public Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eVelisPlantMode newMode, eVelisPlantMode oldMode, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201001412").IsNotNull(authToken)
				.WithId("710201001413").IsTrue(authToken.Authenticated)
				.WithId("710201001414").IsNotNullOrEmpty(gatewayId, true);

			var addr = "v2/velis/plantData/{0}/mode".FormatMe(gatewayId);

			// The requested and the previously seen mode go together in one body; oldMode must
			// come from the caller, as nothing here reads it.
			var dto = new ChangeValueDTO<eVelisPlantMode>()
										.WithNewValue(newMode)
										.WithOldValue(oldMode);

			return Factory.Value
						.Create<Null>(addr)
						.ExecutePostAsync(authToken, dto, cancellationToken);
		}

		public Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201001419").IsNotNull(authToken)
				.WithId("710201001420").IsTrue(authToken.Authenticated)
				.WithId("710201001421").IsNotNullOrEmpty(gatewayId, true);

			var addr = "v2/velis/plantData/{0}/switch".FormatMe(gatewayId);

			// The bool is posted as the whole body, true to turn on and false to turn off;
			// SwitchEco does the same on its own sub-path.
			return Factory.Value
						.Create<Null>(addr)
						.ExecutePostAsync(authToken, turnOn, cancellationToken);
		}

		public Task<ProxyResult<Null>> SwitchEco(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201001422").IsNotNull(authToken)
				.WithId("710201001423").IsTrue(authToken.Authenticated)
				.WithId("710201001424").IsNotNullOrEmpty(gatewayId, true);

			var addr = "v2/velis/plantData/{0}/switchEco".FormatMe(gatewayId);

			return Factory.Value
						.Create<Null>(addr)
						.ExecutePostAsync(authToken, turnOn, cancellationToken);
		}

		public Task<ProxyResult<Null>> SetRequestedShowers(AuthToken authToken, string gatewayId, int newShowers, int oldShowers, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201001425").IsNotNull(authToken)
				.WithId("710201001426").IsTrue(authToken.Authenticated)
				.WithId("710201001427").IsNotNullOrEmpty(gatewayId, true);

			var addr = "v2/velis/plantData/{0}/showers".FormatMe(gatewayId);

			// Same body shape as SetPlantMode but with int counts: newShowers 3 and oldShowers 2
			// post new value 3 and old value 2.
			var dto = new ChangeValueDTO<int>()
										.WithNewValue(newShowers)
										.WithOldValue(oldShowers);

			return Factory.Value
						.Create<Null>(addr)
						.ExecutePostAsync(authToken, dto, cancellationToken);
		}
	}
}

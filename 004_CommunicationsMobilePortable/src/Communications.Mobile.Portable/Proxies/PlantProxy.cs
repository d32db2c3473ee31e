/*
 * Wraps a set of plant-related web endpoints as typed asynchronous calls. Each method checks its
 * arguments as preconditions and builds a relative path, mostly by putting gatewayId into a
 * template. It then hands that path to a request object made through Factory._ and returns that
 * request's task. Reads use GET with a typed result, writes use POST with the given value as the
 * body, and removal uses DELETE. No state is kept between calls, and the auth token and
 * cancellation token are passed through on every request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Proxies
{
    /// <summary>
    /// The class declares no fields, so its methods share no state and can be called in any order.
    /// Each result comes back wrapped in ProxyResult.
    /// </summary>
    public class PlantProxy
        : ProxyBase,
          IPlantProxy
    {
        /// <summary>
        /// Requests the plant list with GET and returns it as a list of VelisPlantDTO. This method
        /// uses two separate check statements, where the later methods chain all their checks in
        /// one.
        /// </summary>
        public Task<ProxyResult<List<VelisPlantDTO>>> AllMy
            (
            AuthToken authToken,
            string appId,
            CancellationToken cancellationToken
            )
        {
            // The null check comes first, so the Authenticated read on the next line never runs on
            // a null token.
            Check.That<PreCondition>().WithId("710201001407").IsNotNull(authToken);
            Check.That<PreCondition>().WithId("710201001408").IsTrue(authToken.Authenticated);

            // This path is fixed and contains no gateway id; only the token and the cancellation
            // token reach the request.
            string relativeUrl = "v2/velis/plants";

            // The method is not marked async, so the request's task is returned unawaited and the
            // caller decides when to await it.
            return Factory._
                          .Create<List<VelisPlantDTO>>(relativeUrl)
                          .ExecuteGetAsync(authToken, cancellationToken);
        }

        /// <summary>
        /// Sends plantName as the POST body to the plant's name path.
        /// </summary>
        public Task<ProxyResult<Null>> RenamePlant
            (
            AuthToken authToken,
            string gatewayId,
            string plantName,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("710201001428").IsNotNull(authToken)
                 .WithId("710201001429").IsTrue(authToken.Authenticated)
                 .WithId("710201001430").IsNotNullOrEmpty(gatewayId);

            // The {0} slot takes gatewayId, so for a gateway G the path becomes
            // v2/velis/plants/G/name.
            string relativeUrl = "v2/velis/plants/{0}/name".FormatMe(gatewayId);

            // Null is the result type for calls that expect no data back, as in the other write
            // methods below.
            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, plantName, cancellationToken);
        }

        /// <summary>
        /// Posts location to the sites path rather than to the velis plants path used by most other
        /// methods.
        /// </summary>
        public Task<ProxyResult<Null>> SetLocation
            (
            AuthToken authToken,
            string gatewayId,
            LocationDTO location,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("150721165653").IsNotNull(authToken)
                 .WithId("150721165715").IsTrue(authToken.Authenticated)
                 .WithId("150721165720").IsNotNullOrEmpty(gatewayId)
                 .WithId("150721165832").IsNotNull(location);

            // gatewayId fills the sites path, so for a gateway G the path reads v2/sites/G.
            string relativeUrl = "v2/sites/{0}".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, location, cancellationToken);
        }

        /// <summary>
        /// Uses the same checks and ids as SetLocation; only the gmaps path suffix and the body
        /// type differ.
        /// </summary>
        public Task<ProxyResult<Null>> SetGmapsLocation
            (
            AuthToken authToken,
            string gatewayId,
            GoogleMapsDataDTO googleMapsData,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("150721165653").IsNotNull(authToken)
                 .WithId("150721165715").IsTrue(authToken.Authenticated)
                 .WithId("150721165720").IsNotNullOrEmpty(gatewayId)
                 .WithId("150721165832").IsNotNull(googleMapsData);

            string relativeUrl = "v2/sites/{0}/gmaps".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, googleMapsData, cancellationToken);
        }

        /// <summary>
        /// Posts one DTO that combines the rename with other settings to the renameEtc path, in a
        /// single request instead of separate calls.
        /// </summary>
        public Task<ProxyResult<Null>> RenamePlantEtc
            (
            AuthToken authToken,
            string gatewayId,
            RenamePlantEtcDTO renamePlantEtc,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("190328142959").IsNotNull(authToken)
                .WithId("190328143004").IsTrue(authToken.Authenticated)
                .WithId("190328143010").IsNotNullOrEmpty(gatewayId)
                .WithId("190328143016").IsNotNull(renamePlantEtc);

            string relativeUrl = "v2/velis/plants/{0}/renameEtc".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, renamePlantEtc, cancellationToken);
        }

        /// <summary>
        /// Uses DELETE with no body, so the plant path alone names what is removed.
        /// </summary>
        public Task<ProxyResult<Null>> RemovePlant
            (
            AuthToken authToken,
            string gatewayId,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("150721175307").IsNotNull(authToken)
                 .WithId("150721175310").IsTrue(authToken.Authenticated)
                 .WithId("150721175313").IsNotNullOrEmpty(gatewayId);

            string relativeUrl = "v2/velis/plants/{0}".FormatMe(gatewayId);

            // ExecuteDeleteAsync takes no body argument, unlike the POST calls elsewhere in this
            // class.
            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecuteDeleteAsync(authToken, cancellationToken);
        }

        /// <summary>
        /// The three notify setters below share one shape: the bool is posted as the whole body to
        /// a path ending in the preference name.
        /// </summary>
        public Task<ProxyResult<Null>> SetNotifyOnErrorsPreference
            (
            AuthToken authToken,
            string gatewayId,
            bool notify,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("150724081639").IsNotNull(authToken)
                 .WithId("150724081643").IsTrue(authToken.Authenticated)
                 .WithId("150724081646").IsNotNullOrEmpty(gatewayId);

            string relativeUrl = "v2/velis/plants/{0}/notifyOnErrors".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, notify, cancellationToken);
        }

        public Task<ProxyResult<Null>> SetNotifyOnReadyShowersPreference
            (
            AuthToken authToken,
            string gatewayId,
            bool notify,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("150724081704").IsNotNull(authToken)
                 .WithId("150724081707").IsTrue(authToken.Authenticated)
                 .WithId("150724081711").IsNotNullOrEmpty(gatewayId);

            string relativeUrl = "v2/velis/plants/{0}/notifyOnReadyShowers".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, notify, cancellationToken);
        }

        /// <summary>
        /// Targets the condensate-tank-full notification preference and is otherwise identical to
        /// the two setters above.
        /// </summary>
        public Task<ProxyResult<Null>> SetNotifyOnCondensateTankFullPreference
            (
            AuthToken authToken,
            string gatewayId,
            bool notify,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("170706153013").IsNotNull(authToken)
                 .WithId("170706153020").IsTrue(authToken.Authenticated)
                 .WithId("170706153023").IsNotNullOrEmpty(gatewayId);

            // The path is split over two lines only for width; it is still one string literal
            // passed to FormatMe.
            string relativeUrl =
                "v2/velis/plants/{0}/notifyOnCondensateTankFull".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, notify, cancellationToken);
        }

        /// <summary>
        /// Fetches a list of FuncStepItemDTO for one plant with GET. It is the only plant-scoped
        /// read under the velis paths here.
        /// </summary>
        public Task<ProxyResult<List<FuncStepItemDTO>>> GetFuncStepItems
            (
            AuthToken authToken,
            string gatewayId,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("170625222735").IsNotNull(authToken)
                 .WithId("170625222741").IsTrue(authToken.Authenticated);

            string relativeUrl = "v2/velis/plants/{0}/funcStepItems".FormatMe(gatewayId);

            return Factory._
                          .Create<List<FuncStepItemDTO>>(relativeUrl)
                          .ExecuteGetAsync(authToken, cancellationToken);
        }

        /// <summary>
        /// Posts the chosen eGwResetTypeDTO value as the body to the plant's reset path.
        /// </summary>
        public Task<ProxyResult<Null>> Reset
            (
            AuthToken authToken,
            string gatewayId,
            eGwResetTypeDTO type,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("170710145836").IsNotNull(authToken)
                 .WithId("170710145839").IsTrue(authToken.Authenticated);

            string relativeUrl = "v2/velis/plants/{0}/reset".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, type, cancellationToken);
        }

        public Task<ProxyResult<Null>> ConsumptionsSettings
            (
            AuthToken authToken,
            string gatewayId,
            ConsumptionsSettingsDTO consumptionSettings,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("180206114604").IsNotNull(authToken)
                 .WithId("180206114611").IsTrue(authToken.Authenticated)
                 .WithId("180206114618").IsNotNullOrEmpty(gatewayId);
            // A second check statement covers the settings body and runs only after the token and
            // gateway id checks above.
            Check.That<PreCondition>().WithId("180206115445").IsNotNull(consumptionSettings);

            string relativeUrl = "v2/velis/plants/{0}/consumptionsSettings".FormatMe(gatewayId);

            return Factory._
                          .Create<Null>(relativeUrl)
                          .ExecutePostAsync(authToken, consumptionSettings, cancellationToken);
        }

        /// <summary>
        /// Reads gateway details from the remote plants path, the only v2/remote route here, and
        /// returns a GatewayInfoDTO.
        /// </summary>
        public Task<ProxyResult<GatewayInfoDTO>> GatewayInfo
            (
            AuthToken authToken,
            string gatewayId,
            CancellationToken cancellationToken
            )
        {
            Check.That<PreCondition>().WithId("180615104413").IsNotNull(authToken)
                 .WithId("180615104417").IsTrue(authToken.Authenticated)
                 .WithId("180615104429").IsNotNullOrEmpty(gatewayId);

            string relativeUrl = "v2/remote/plants/{0}/gatewayInfo".FormatMe(gatewayId);

            return Factory._
                          .Create<GatewayInfoDTO>(relativeUrl)
                          .ExecuteGetAsync(authToken, cancellationToken);
        }
    }
}

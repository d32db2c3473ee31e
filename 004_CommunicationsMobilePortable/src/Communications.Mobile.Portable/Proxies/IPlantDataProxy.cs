/*
 * Contract for reading and controlling a plant behind a gateway. It reads the plant's data,
 * switches the plant and its eco mode on or off, and sets the plant mode and the requested number
 * of showers. Every call takes an auth token and a gateway id, and commands return a ProxyResult
 * of Null.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Entities;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IPlantDataProxy
    {
        Task<ProxyResult<PlantDataDTO>> GetData
            (AuthToken authToken, string gatewayId, CancellationToken cancellationToken);

        /// <summary>
        /// Sends the new mode with the old one; SetRequestedShowers below follows the same
        /// new-and-old pattern with integers.
        /// </summary>
        Task<ProxyResult<Null>> SetPlantMode
            (
            AuthToken authToken,
            string gatewayId,
            eVelisPlantMode mode,
            eVelisPlantMode oldMode,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> Switch
            (
            AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> SwitchEco
            (
            AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> SetRequestedShowers
            (
            AuthToken authToken,
            string gatewayId,
            int newShowers,
            int oldShowers,
            CancellationToken cancellationToken
            );
    }
}

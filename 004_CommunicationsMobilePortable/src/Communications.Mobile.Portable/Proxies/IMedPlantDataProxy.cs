/*
 * Contract for reading and controlling a plant behind a gateway. It reads the plant's data and
 * settings. It switches the plant, its eco mode and a power option on or off. It changes the mode,
 * the requested temperature and the settings. Every call takes an auth token and a gateway id, and
 * commands return a ProxyResult of Null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Entities;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IMedPlantDataProxy
    {
        Task<ProxyResult<MedPlantDataDTO>> GetData
            (
            AuthToken authToken,
            string gatewayId,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> Switch
            (
            AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken
            );

        /// <summary>
        /// Takes the new mode together with the previous one, so callers supply both values.
        /// </summary>
        Task<ProxyResult<Null>> SetPlantMode
            (
            AuthToken authToken,
            string gatewayId,
            eMedPlantMode newMode,
            eMedPlantMode oldMode,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> SwitchEco
            (
            AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken
            );

        /// <summary>
        /// Like SetPlantMode, it sends the new value with the old one, and also whether eco is
        /// active.
        /// </summary>
        Task<ProxyResult<Null>> SetRequestedTemperature
            (
            AuthToken authToken,
            string gatewayId,
            decimal newTemperature,
            decimal oldTemperature,
            bool ecoActive,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings
            (
            AuthToken authToken,
            string gatewayId,
            eWheTypeDTO wheTypeDTO,
            CancellationToken cancellationToken
            );

        /// <summary>
        /// Each setting id maps to a ChangeValueDTO of decimal, so one call can change several
        /// settings. GetSettings returns plain decimals keyed by the same ids and takes a WHE type.
        /// </summary>
        Task<ProxyResult<Null>> SetSettings
            (
            AuthToken authToken,
            string gatewayId,
            IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> SwitchPowerOption
            (
            AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken
            );
    }
}

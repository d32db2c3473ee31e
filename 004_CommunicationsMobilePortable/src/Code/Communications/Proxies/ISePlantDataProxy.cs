/*
 * Declares the data and control calls that use the SePlantDataDTO and eSePlantMode types. These
 * cover reading plant state and settings, switching on or off, and changing mode, requested
 * temperature and boost temperature. Each setter is given the new value together with the old one
 * rather than the new value alone.
 */
using System.Collections.Generic;

using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;

using UtilsLite;
using System.Threading.Tasks;
using System.Threading;
using QuanoLin.Mobile.Entities;
namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface ISePlantDataProxy
    {
        Task<ProxyResult<SePlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eSePlantMode newMode, eSePlantMode oldMode, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetRequestedTemperature(AuthToken authToken, string gatewayId, decimal newTemperature, decimal oldTemperature, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetRequestedBoostTemperature(AuthToken authToken, string gatewayId, decimal newTemperature, decimal oldTemperature, CancellationToken cancellationToken);
        /// <summary>
        /// Settings are read as plain decimals per setting id, but SetSettings writes them as
        /// ChangeValueDTO entries, so reads and writes use different value shapes for the same
        /// keys.
        /// </summary>
        Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken);
    }
}

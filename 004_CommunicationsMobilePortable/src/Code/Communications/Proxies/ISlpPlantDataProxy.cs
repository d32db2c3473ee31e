/*
 * Declares the plant data calls for the Slp types, matching ISePlantDataProxy for reading data and
 * settings, switching and changing plant mode. It differs in three ways. Comfort and reduced
 * temperatures are set together in one change. Boost is turned on and off by separate calls
 * instead of by a temperature. Operative mode and holiday setters are added.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;

using UtilsLite;
using QuanoLin.Mobile.Entities;
namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface ISlpPlantDataProxy
    {
        Task<ProxyResult<SlpPlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eSlpPlantMode newMode, eSlpPlantMode oldMode, CancellationToken cancellationToken);

        /// <summary>
        /// Comfort and reduced temperatures are sent as one ChangeValueDTO rather than through
        /// separate calls.
        /// </summary>
        Task<ProxyResult<Null>> SetTemperatures(
            AuthToken authToken, string gatewayId, ChangeValueDTO<ComfortAndReducedTempDTO> data, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> TurnBoostOn(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> TurnBoostOff(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetOperativeMode(AuthToken authToken, string gatewayId, eSlpOperativeMode newMode, eSlpOperativeMode oldMode, CancellationToken cancellationToken);
        /// <summary>
        /// Both the new and the old holiday values are nullable DateTime, so either side of the
        /// change may be absent.
        /// </summary>
        Task<ProxyResult<Null>> SetHoliday(AuthToken authToken, string gatewayId, DateTime? newValue, DateTime? oldValue, CancellationToken cancellationToken);

    }
}

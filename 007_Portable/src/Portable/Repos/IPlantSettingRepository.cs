/*
 * Plant setting repository in which each setting is addressed by the pair of gateway ID and
 * setting ID.
 */
using System.Collections.Generic;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IPlantSettingRepository : IRepository<PlantSetting>
    {
        bool Remove(string gatewayId, ePlantSettingId settingId);

        /// <summary>
        /// Acts on all settings of the gateway at once.
        /// </summary>
        void RemoveWhere(string gatewayId);

        PlantSetting TryGet(string gatewayId, ePlantSettingId settingId);

        PlantSetting Get(string gatewayId, ePlantSettingId settingId);

        IList<PlantSetting> Where(string gatewayId);
    }    
}

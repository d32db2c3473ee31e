/*
 * Repository for SlpPlantData, addressed by gateway ID for removal and lookup.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ISlpPlantDataRepository : IRepository<SlpPlantData>
    {
        bool Remove(string gatewayId);

        SlpPlantData TryGet(string gatewayId);

        SlpPlantData Get(string gatewayId);
    }
}

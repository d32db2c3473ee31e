/*
 * PlantData repository with removal and lookup by gateway ID.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IPlantDataRepository : IRepository<PlantData>
    {
        bool Remove(string gatewayId);

        PlantData TryGet(string gatewayId);

        PlantData Get(string gatewayId);
    }
}

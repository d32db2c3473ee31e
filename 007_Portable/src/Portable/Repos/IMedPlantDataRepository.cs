/*
 * Repository for MedPlantData, addressed by gateway ID for removal and lookup.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IMedPlantDataRepository : IRepository<MedPlantData>
    {
        bool Remove(string gatewayId);

        MedPlantData TryGet(string gatewayId);

        MedPlantData Get(string gatewayId);
    }
}

/*
 * Repository for SePlantData, addressed by gateway ID for removal and lookup.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ISePlantDataRepository : IRepository<SePlantData>
    {
        bool Remove(string gatewayId);

        SePlantData TryGet(string gatewayId);

        SePlantData Get(string gatewayId);
    }
}

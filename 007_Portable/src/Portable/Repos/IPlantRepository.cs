/*
 * Plant repository with lookup by gateway ID or by gateway serial.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IPlantRepository : IRepository<Plant>
    {
        Plant TryGet(string gatewayId);

        Plant Get(string gatewayId);

        Plant TryGetBySerial(string gatewaySerial);
    }
}

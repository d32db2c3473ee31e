/*
 * SlpTimeProg repository with per-gateway removal and a get-or-default lookup.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ISlpTimeProgRepository : IRepository<SlpTimeProg>
    {
        void Remove(string gatewayId);

        SlpTimeProg GetOrDefault(string gatewayId);
    }    
}

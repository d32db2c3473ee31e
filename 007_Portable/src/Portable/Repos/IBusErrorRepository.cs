/*
 * Bus error repository that adds a lookup of all errors for one gateway.
 */
using System.Collections.Generic;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IBusErrorRepository : IRepository<BusError>
    {
        IList<BusError> Where(string gatewayId);
    }
}

/*
 * Step item repository with per-gateway bulk removal and listing.
 */
using System.Collections.Generic;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IFuncStepItemRepository : IRepository<FuncStepItem>
    {
        void RemoveWhere(string gatewayId);

        IList<FuncStepItem> Where(string gatewayId);
    }
}

/*
 * Sequence repository that lists a gateway's sequences, optionally filtered by period or by a set
 * of kinds.
 */
using System.Collections.Generic;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ISequenceRepository : IRepository<Sequence>
    {
        IList<Sequence> Where(string gatewayId);

        IList<Sequence> Where(string gatewayId, eSequencePeriod period);

        IList<Sequence> Where(string gatewayId, IEnumerable<eSequenceKind> kinds);
    }
}

using System.Collections.Generic;
using System.Linq;

using UtilsLite.Diagnostics;

namespace UtilsLite.Graphs
{
    /// <summary>
    /// Finds the paths of arcs from one node to another, each node visited at most once.
    /// </summary>
    public class PathFinder<TNode, TValue>
    {
        private readonly List<Arc<TNode, TValue>> m_arcs;
        private readonly TNode m_fromNode;
        private readonly TNode m_toNode;
        private readonly IEqualityComparer<TNode> m_comparer = EqualityComparer<TNode>.Default;

        public PathFinder(IEnumerable<Arc<TNode, TValue>> arcs, TNode fromNode, TNode toNode)
        {
            Check.That<PreCondition>().WithId("261210175601").IsNotNull(arcs);

            m_arcs = arcs.ToList();
            m_fromNode = fromNode;
            m_toNode = toNode;
        }

        /// <summary>Every path (a non-empty sequence of arcs) from the start node to the end node.</summary>
        public IEnumerable<IList<Arc<TNode, TValue>>> Paths()
        {
            var visited = new List<TNode> { m_fromNode };
            return _Paths(m_fromNode, new List<Arc<TNode, TValue>>(), visited);
        }

        /// <summary>The path with the fewest arcs; empty when there is none.</summary>
        public IList<Arc<TNode, TValue>> ShortestPath()
        {
            return Paths().OrderBy(x => x.Count).FirstOrDefault() ?? new List<Arc<TNode, TValue>>();
        }

        private IEnumerable<IList<Arc<TNode, TValue>>> _Paths(TNode node, List<Arc<TNode, TValue>> path, List<TNode> visited)
        {
            foreach (var arc in m_arcs.Where(x => m_comparer.Equals(x.FromNode, node)))
            {
                if (m_comparer.Equals(arc.ToNode, m_toNode))
                {
                    yield return new List<Arc<TNode, TValue>>(path) { arc };
                    continue;
                }

                if (visited.Contains(arc.ToNode, m_comparer))
                {
                    continue;
                }

                path.Add(arc);
                visited.Add(arc.ToNode);
                foreach (var found in _Paths(arc.ToNode, path, visited))
                {
                    yield return found;
                }
                visited.RemoveAt(visited.Count - 1);
                path.RemoveAt(path.Count - 1);
            }
        }
    }
}

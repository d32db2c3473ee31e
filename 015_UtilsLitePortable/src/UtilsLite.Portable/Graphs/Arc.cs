using System;

using UtilsLite.Diagnostics;

namespace UtilsLite.Graphs
{
    /// <summary>
    /// An arc of a graph, from one node to another, that transforms a value (see <see cref="PathHelper"/>).
    /// </summary>
    public class Arc<TNode, TValue>
    {
        private readonly TNode m_fromNode;
        private readonly TNode m_toNode;
        private readonly Func<TValue, TValue> m_func;

        public Arc(TNode fromNode, TNode toNode, Func<TValue, TValue> func)
        {
            Check.That<PreCondition>().WithId("261210175501").IsNotNull(func);

            m_fromNode = fromNode;
            m_toNode = toNode;
            m_func = func;
        }

        public TNode FromNode
        {
            get { return m_fromNode; }
        }

        public TNode ToNode
        {
            get { return m_toNode; }
        }

        public Func<TValue, TValue> Func
        {
            get { return m_func; }
        }
    }
}

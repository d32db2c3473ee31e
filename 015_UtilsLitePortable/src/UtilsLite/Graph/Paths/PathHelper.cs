using System.Collections.Generic;
using System.Linq;
using UtilsLite.Diagnostics;

namespace UtilsLite.Graphs
{
    public static class PathHelper
    {
        public static TNode From<TNode, TValue>(this IEnumerable<Arc<TNode, TValue>> arcs)
        {
            Check.That<PreCondition>()
                .WithId("180920100119")
                .IsNotNullOrEmpty(arcs);

            return arcs.First().FromNode;
        }

        public static TNode To<TNode, TValue>(this IEnumerable<Arc<TNode, TValue>> arcs)
        {
            Check.That<PreCondition>()
                .WithId("180920100142")
                .IsNotNullOrEmpty(arcs);

            return arcs.Last().ToNode;
        }

        /// <summary>
        /// Computes the value for the shortest path of arcs going from node fromNode to node toNode.
        /// </summary>
        /// <typeparam name="TNode">
        /// Types of nodes.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// Types of values used to perform computations for the path.
        /// </typeparam>
        /// <param name="arcs">
        /// The graph as a collection of arcs.
        /// </param>
        /// <param name="fromNode">
        /// The start node.
        /// </param>
        /// <param name="toNode">
        /// The end node.
        /// </param>
        /// <param name="sourceValue">
        /// The initial value before application of the path.
        /// </param>
        /// <returns>
        /// The result computed by the path.
        /// </returns>
        public static TValue Compute<TNode, TValue>(this IEnumerable<Arc<TNode, TValue>> arcs, TNode fromNode, TNode toNode, TValue sourceValue)
        {
            Check.That<PreCondition>()
                .WithId("180920104121")
                .IsNotNullOrEmpty(arcs);

            PathFinder<TNode, TValue> pathFinder = new PathFinder<TNode, TValue>(arcs, fromNode, toNode);

            var shortestPath = pathFinder.ShortestPath();

            Check.That<Assertion>()
                .WithId("180920131133")
                .IsTrue(shortestPath.Any());

            TValue result = sourceValue;
            foreach (var arc in shortestPath)
            {
                result = arc.Func(result);
            }

            return result;
        }

        public static bool PathExists<TNode, TValue>(this IEnumerable<Arc<TNode, TValue>> arcs, TNode fromNode, TNode toNode)
        {
            Check.That<PreCondition>()
                .WithId("180920160344")
                .IsNotNull(arcs);

            PathFinder<TNode, TValue> pathFinder = new PathFinder<TNode, TValue>(arcs, fromNode, toNode);
            return pathFinder.Paths().Any();
        }

        /// <summary>
        /// Returns a function which corresponds to the shortest path between two nodes.
        /// </summary>
        /// <typeparam name="TNode">
        /// Types of nodes.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// Types of values used to perform computations for the path.
        /// </typeparam>
        /// <param name="arcs">
        /// The graph as a collection of arcs.
        /// </param>
        /// <param name="fromNode">
        /// The start node.
        /// </param>
        /// <param name="toNode">
        /// The end node.
        /// </param>
        /// <returns>
        /// A function which corresponds to the shortest path between two nodes.
        /// </returns>
        public static System.Func<TValue, TValue> GetFunc<TNode, TValue>(this IEnumerable<Arc<TNode, TValue>> arcs, TNode fromNode, TNode toNode)
        {
            Check.That<PreCondition>()
                .WithId("180920153206")
                .IsNotNullOrEmpty(arcs);

            PathFinder<TNode, TValue> pathFinder = new PathFinder<TNode, TValue>(arcs, fromNode, toNode);

            var shortestPath = pathFinder.ShortestPath();

            Check.That<Assertion>()
                .WithId("180920153210")
                .IsTrue(shortestPath.Any());

            var funcList = shortestPath.Select(x => x.Func).ToArray();

            return (TValue x) =>
            {
                TValue result = x;
                foreach (var func in funcList)
                {
                    result = func(result);
                }

                return result;
            };
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using ElleLor.PolyFew.UnityMeshSimplifier;
using Xunit;

namespace Tests
{
    public class EdgeListExtTests
    {
        private static Edge E(double error) => new Edge { errorKeyed = error };

        [Fact]
        public void AddSortedFromPositionKeepsEdgesSortedByErrorKey()
        {
            var edges = new List<Edge> { E(0.5), E(1), E(3), E(5), E(8) };

            // The new edge's key is not below the edge at the start position: it lands at its sorted place after it.
            Edge middle = E(4);
            edges.AddSortedFromPosition(2, middle);
            Assert.Equal(new[] { 0.5, 1, 3, 4, 5, 8 }, edges.Select(e => e.errorKeyed));
            Assert.Same(middle, edges[3]);

            // Larger than all: appended; equal to the start position's key: next to it.
            edges.AddSortedFromPosition(4, E(13));
            edges.AddSortedFromPosition(1, E(1));
            Assert.Equal(new[] { 0.5, 1, 1, 3, 4, 5, 8, 13 }, edges.Select(e => e.errorKeyed));

            // The search starts at the position: a smaller key is put at the position itself, before nothing below it.
            Edge early = E(0.1);
            edges.AddSortedFromPosition(3, early);
            Assert.Same(early, edges[3]);
            Assert.Equal(9, edges.Count);
        }
    }
}

// Stand-in for PolyFew's mesh simplifier edge (ElleLor.PolyFew.UnityMeshSimplifier.Edge): the edge with its error key.
namespace ElleLor.PolyFew.UnityMeshSimplifier
{
    /// <summary>An edge of the mesh being simplified; edge lists are kept sorted by <see cref="errorKeyed"/>.</summary>
    public class Edge
    {
        /// <summary>The error of collapsing this edge, the key that edge lists sort by.</summary>
        public double errorKeyed;
    }
}

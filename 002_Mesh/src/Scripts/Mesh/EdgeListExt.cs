using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ElleLor.PolyFew.UnityMeshSimplifier;

/// <summary>
/// Extension methods for List&lt;Edge&gt;.
/// </summary>
public static class EdgeListExt
{
    /// <summary>
    /// An optimisation: Because the edgeList is a sorted binary search list,
    /// this position is the same or greater than position of
    /// the edge being inserted.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void AddSortedFromPosition<Edge>(this List<Edge> edgeList, int position, Edge edge)
    {
        int idx = edgeList.BinarySearch(position, edgeList.Count - position, edge, (IComparer<Edge>)eec);
        if (idx < 0)
            idx = ~idx;
        edgeList.Insert(idx, edge);
    }
    private static EdgeErrorkeyedComparer eec = new EdgeErrorkeyedComparer();
}
internal class EdgeErrorkeyedComparer : IComparer<Edge>
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int Compare(Edge e0, Edge e1)
    {
        int result = 0;

        if (e0.errorKeyed < e1.errorKeyed)
        {
            result = -1;
        }
        else if (e0.errorKeyed > e1.errorKeyed)
        {
            result = 1;
        }

        return result;
    }
}

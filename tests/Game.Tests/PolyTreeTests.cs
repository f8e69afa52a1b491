// The polygon tree of Water2D_ClipperLib (PolyTree) and the sort of its intersect nodes (ClipperInternals).
using System.Collections.Generic;
using Water2D_ClipperLib;
using Xunit;

public class PolyTreeTests
{
    /// <summary>
    /// Only Y varies between nodes, so the sort below can be checked on Y alone.
    /// </summary>
    static IntersectNode Node(long y) => new IntersectNode().Set("Pt", new IntPoint { X = 0, Y = y });

    [Fact]
    public void TreeCountsGetsFirstAndClearsItsNodes()
    {
        var tree = new PolyTree();
        var outer = new PolyNode();
        var inner = new PolyNode();
        // The tree's own lists are filled by hand, giving two polygons in total with outer as the
        // first child.
        var all = (List<PolyNode>)tree.Get("m_AllPolys");
        var childs = (List<PolyNode>)tree.Get("m_Childs");
        all.AddRange(new[] { outer, inner });
        childs.Add(outer);
        Assert.Same(outer, tree.GetFirst());
        Assert.Equal(2, tree.Total);

        childs[0] = inner; // with a negative offset the hidden outer polygon isn't counted
        Assert.Equal(1, tree.Total);

        // After Clear, both the first child and the total are gone.
        tree.Clear();
        Assert.Null(tree.GetFirst());
        Assert.Equal(0, tree.Total);
    }

    [Fact]
    public void IntersectNodesSortByDescendingY()
    {
        // Y values at half of each end of the long range, plus a repeated 3, make the expected
        // order MaxValue/2, 10, 3, 3, MinValue/2: the largest Y first, with ties next to each
        // other.
        var nodes = new List<IntersectNode> { Node(3), Node(long.MinValue / 2), Node(10), Node(long.MaxValue / 2), Node(3) };
        nodes.Sort(new MyIntersectNodeSort());
        Assert.Equal(new[] { long.MaxValue / 2, 10, 3, 3, long.MinValue / 2 }, nodes.ConvertAll(n => ((IntPoint)n.Get("Pt")).Y));
    }
}

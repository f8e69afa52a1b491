/*
 * Small node types the clipping engine links together: sortable edge intersections, linked lists
 * of local minima and scanbeam rows, ring-linked output points, and pending joins.
 */
using System.Collections.Generic;

namespace Water2D_ClipperLib
{
  public class IntersectNode
  {
    internal TEdge Edge1;
    internal TEdge Edge2;
    internal IntPoint Pt;
  }

  public class MyIntersectNodeSort : IComparer<IntersectNode>
  {
    /// <summary>
    /// Orders by descending Y: with node1 at Y 3 and node2 at Y 5, i is 2, so node1 sorts after
    /// node2.
    /// </summary>
    public int Compare(IntersectNode node1, IntersectNode node2)
    {
      long i = node2.Pt.Y - node1.Pt.Y;
      if (i > 0) return 1;
      else if (i < 0) return -1;
      else return 0;
    }
  }

  internal class LocalMinima
  {
    internal long Y;
    internal TEdge LeftBound;
    internal TEdge RightBound;
    internal LocalMinima Next;
  }

  internal class Scanbeam
  {
    internal long Y;
    internal Scanbeam Next;
  }

  internal class OutPt
  {
    internal int Idx;
    internal IntPoint Pt;
    internal OutPt Next;
    internal OutPt Prev;
  }

  internal class Join
  {
    internal OutPt OutPt1;
    internal OutPt OutPt2;
    internal IntPoint OffPt;
  }
}

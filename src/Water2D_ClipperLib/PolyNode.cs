using System.Collections.Generic;

namespace Water2D_ClipperLib
{
  /// <summary>
  /// A node of the polygon tree; PolyTree is the root and derives from it.
  /// </summary>
  public class PolyNode
  {
    internal List<PolyNode> m_Childs = new List<PolyNode>();
  }

  /// <summary>
  /// An edge of the clipping pass, held by IntersectNode and LocalMinima.
  /// </summary>
  public class TEdge
  {
  }

  /// <summary>
  /// A point on the integer grid; 64-bit so large coordinates do not overflow.
  /// </summary>
  public struct IntPoint
  {
    public long X;
    public long Y;
  }
}

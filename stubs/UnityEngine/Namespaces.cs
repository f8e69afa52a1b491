// Stand-ins for the Unity namespaces that the game's scripts name in `using` lines only.
namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.Timeline { public class TimelineAsset : UnityEngine.Object { } }
namespace UnityEngine.Experimental.Rendering.Universal { public class Light2D : UnityEngine.Behaviour { } }

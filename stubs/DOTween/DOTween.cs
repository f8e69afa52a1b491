// Stand-in for the DOTween package: the game's scripts only name its namespace in `using` lines.
namespace DG.Tweening { public static class DOTween { } }

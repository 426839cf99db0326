// Stand-in for DOTween (DG.Tweening): Path, the waypoints a DOTweenPath follows.
namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        internal readonly UnityEngine.Vector3[] waypoints;

        // subdivisions unused: paths are straight segments
        public Path(PathType type, UnityEngine.Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.waypoints = (UnityEngine.Vector3[])waypoints.Clone();
        }
    }
}

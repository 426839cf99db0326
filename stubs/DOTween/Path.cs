// Stand-in for DOTween (DG.Tweening), written for this project: Path, the waypoints a DOTweenPath follows.
namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        internal readonly UnityEngine.Vector3[] waypoints;

        /// <summary>Every path is followed as straight segments: the subdivisions are not used.</summary>
        public Path(PathType type, UnityEngine.Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.waypoints = (UnityEngine.Vector3[])waypoints.Clone();
        }
    }
}

// Stand-in for DOTween Pro's DOTweenPath (DG.Tweening): a component that moves its transform along its
// waypoints (straight segments from where it stands), made in Awake and playing at once with autoPlay; OnDestroy kills it.
using System.Collections.Generic;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public PathType pathType = PathType.Linear;
        public bool isLocal;
        public bool autoPlay = true;
        public bool autoKill = true;
        public List<Vector3> wps = new List<Vector3>();
        public Path path;

        Tween tween;

        void Awake()
        {
            if (path == null) path = new Path(pathType, wps.ToArray(), 10);
            tween = transform.DOPath(path.waypoints, duration, isLocal).SetDelay(delay).SetLoops(loops, loopType).SetEase(easeType);
            tween.autoKill = autoKill;
            tween.playing = autoPlay;
        }

        void OnDestroy()
        {
            if (tween != null) tween.Kill(false);
            tween = null;
        }

        public Tween GetTween() { return tween; }

        public void DORestart(bool fromHere = false)
        {
            if (tween == null || !tween.active || fromHere)
            {
                if (tween != null) tween.Kill(false);
                float scale = tween != null ? tween.timeScale : 1f;
                Awake();
                tween.timeScale = scale;
            }
            tween.Restart(true);
        }
    }
}

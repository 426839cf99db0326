/*
 * Replays a DOTween path animation along points set in the scene. Execution rebuilds the
 * component's waypoints from the current point positions, then uses reflection to re-run its
 * teardown and setup so the tween follows the new path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Selrolor.Zombicide.UI.Buildings.Levels;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankUpdateAnimation : UIAction
	{
        /// <summary>
        /// These are looked up once through reflection, since Awake and OnDestroy are Unity message
        /// methods and cannot be called directly.
        /// </summary>
        private static readonly MethodInfo doTweenPathAwakeBindingMethod = typeof(DOTweenPath).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        private static readonly MethodInfo doTweenPathDestroyBindingMethod = typeof(DOTweenPath).GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        [SerializeField]
        private DOTweenPath tweenPath;
        [SerializeField]
        private Transform[] pathPoints;

		protected override void Execution()
		{
		    if (tweenPath == null)
		        tweenPath = GetComponent<DOTweenPath>();

			if (tweenPath == null)
			{
				Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("tweenPath"), this);
				return;
			}

            // With no points there is no path to rebuild, so the current tween is left untouched.
            if (pathPoints.Length == 0)
                return;

            // Teardown must run before the path is changed, and Awake after it, so that the tween
            // is rebuilt from the new waypoints.
            doTweenPathDestroyBindingMethod.Invoke(tweenPath, null);
            // Moves the animated object to the first point so the restarted tween begins where the
            // path begins.
            tweenPath.transform.position = pathPoints.First().position;
            tweenPath.wps.Clear();
            tweenPath.wps.AddRange(pathPoints.Select(pathPoint => pathPoint.position));
            tweenPath.path = new DG.Tweening.Plugins.Core.PathCore.Path(tweenPath.pathType, tweenPath.wps.ToArray(), 10);
            doTweenPathAwakeBindingMethod.Invoke(tweenPath, null);

            tweenPath.DORestart(false);
        }
	}
}

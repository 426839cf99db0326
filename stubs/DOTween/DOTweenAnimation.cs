// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): a component describing one tween of its
// target (the transform, or the Graphic / CanvasGroup / SpriteRenderer for Fade and Color), made in Start and played at once with
// autoPlay; DOPlay, DORewind and DORestart control it (making it again when it was killed).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>
        /// These types are a subset: DOTween Pro's DOTweenAnimation also offers rotation, shake and
        /// other punch types, which have no counterpart in this stub.
        /// </summary>
        public enum AnimationType { None, Move, LocalMove, Scale, Fade, Color, PunchScale }

        public AnimationType animationType;
        // null: the transform, or a fadeable component of this GameObject
        public Component target;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public string id = "";
        public bool isRelative;
        public bool isFrom;
        public bool autoPlay = true;
        public bool autoKill = true;
        public float endValueFloat;
        public Vector3 endValueV3;
        public Color endValueColor = Color.white;

        Tween tween;

        void Start()
        {
            if (tween == null) Create();
            if (tween != null && autoPlay) tween.playing = true;
        }

        void OnDestroy()
        {
            if (tween != null) tween.Kill(false);
            tween = null;
        }

        void Create()
        {
            tween = Make();
            if (tween == null) return;
            if (isFrom && tween is Tweener tweener) tweener.From();
            tween.SetDelay(delay).SetLoops(loops, loopType).SetEase(easeType);
            if (!string.IsNullOrEmpty(id)) tween.id = id;
            tween.autoKill = autoKill;
            tween.playing = false;
        }

        Tween Make()
        {
            var tr = target as Transform ?? transform;
            switch (animationType)
            {
                case AnimationType.Move: return tr.DOMove(isRelative ? tr.position + endValueV3 : endValueV3, duration);
                case AnimationType.LocalMove: return tr.DOLocalMove(isRelative ? tr.localPosition + endValueV3 : endValueV3, duration);
                case AnimationType.Scale: return tr.DOScale(isRelative ? tr.localScale + endValueV3 : endValueV3, duration);
                case AnimationType.PunchScale: return tr.DOPunchScale(endValueV3, duration);
                case AnimationType.Fade:
                case AnimationType.Color:
                    var c = target != null && !(target is Transform) ? target : FadeTarget();
                    bool fade = animationType == AnimationType.Fade;
                    if (c is Graphic g) return fade ? g.DOFade(endValueFloat, duration) : g.DOColor(endValueColor, duration);
                    if (c is SpriteRenderer s)
                        return fade ? s.DOFade(endValueFloat, duration)
                                    : ShortcutExtensions.Make(s, () => s.color, v => s.color = v, endValueColor, duration, Color.Lerp);
                    if (c is CanvasGroup cg && fade) return cg.DOFade(endValueFloat, duration);
                    return null;
                default: return null;
            }
        }

        Component FadeTarget()
        {
            return (Component)GetComponent<Graphic>() ?? (Component)GetComponent<SpriteRenderer>() ?? GetComponent<CanvasGroup>();
        }

        public void DOPlay()
        {
            if (tween == null || !tween.active) Create();
            if (tween != null) tween.playing = true;
        }

        public void DORewind()
        {
            if (tween != null && tween.active) tween.Rewind(true);
        }

        public void DORestart(bool fromHere = false)
        {
            if (tween == null || !tween.active || fromHere)
            {
                if (tween != null) tween.Kill(false);
                Create();
            }
            if (tween != null) tween.Restart(true);
        }
    }
}

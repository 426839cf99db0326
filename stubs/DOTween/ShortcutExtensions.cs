// Stand-in for DOTween (DG.Tweening): the shortcut tweens on Transform and the controls of the tweens
// whose target is a component (DOKill, DOPause, DORestart, DORewind). A shortcut's target is the component it is called on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Tweener Make<T>(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            var t = new ValueTweener<T>(getter, setter, end, duration, lerp);
            t.target = target;
            return t;
        }

        internal static float LerpFloat(float a, float b, float f) { return a + (b - a) * f; }

        internal static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }

        static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.localPosition.y, v =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, Snap(v, snapping), p.z);
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        // Fast: the shortest way; FastBeyond360: the angles as given; LocalAxisAdd: added to the start rotation
        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Quaternion> get = () => local ? target.localRotation : target.rotation;
            Action<Quaternion> set = q => { if (local) target.localRotation = q; else target.rotation = q; };
            if (mode == RotateMode.LocalAxisAdd)
            {
                var baseRotation = Quaternion.identity;
                return Make(target, () => { baseRotation = get(); return Vector3.zero; }, v => set(baseRotation * Quaternion.Euler(v)), endValue, duration, Vector3.Lerp);
            }
            Func<Vector3, Vector3, float, Vector3> lerp = Vector3.Lerp;
            if (mode == RotateMode.Fast)
                lerp = (a, b, f) => a + new Vector3(DeltaAngle(a.x, b.x), DeltaAngle(a.y, b.y), DeltaAngle(a.z, b.z)) * f;
            return Make(target, () => get().eulerAngles, v => set(Quaternion.Euler(v)), endValue, duration, lerp);
        }

        // in [-180, 180]
        static float DeltaAngle(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        // deterministic: vibrato swings fading out, ending on the start rotation
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            // The randomness argument is not used, so every shake swings along strength itself,
            // its sign flipping with the sine. DOTween's shake picks a random direction for each
            // swing within randomness degrees.
            var baseRotation = Quaternion.identity;
            return Make(target, () => { baseRotation = target.localRotation; return 0f; },
                f => target.localRotation = baseRotation * Quaternion.Euler(Oscillation(strength, vibrato, f, fadeOut)),
                1f, duration, LerpFloat);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return target.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // Here too randomness is ignored. With snapping, the shaken position is rounded on
            // each axis, as DOTween's snapping rounds values to whole numbers.
            var basePosition = Vector3.zero;
            return Make(target, () => { basePosition = target.localPosition; return 0f; },
                f => target.localPosition = Snap(basePosition + Oscillation(strength, vibrato, f, fadeOut), snapping),
                1f, duration, LerpFloat);
        }

        internal static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10)
        {
            // DOTween's DOPunchScale also takes an elasticity for how far the punch swings back
            // past the start. This one has none and always swings evenly both ways, fading back to
            // the start scale.
            var baseScale = Vector3.one;
            return Make(target, () => { baseScale = target.localScale; return 0f; },
                f => target.localScale = baseScale + Oscillation(punch, vibrato, f, true),
                1f, duration, LerpFloat);
        }

        // vibrato sine swings of strength over the tween, none at its ends
        static Vector3 Oscillation(Vector3 strength, int vibrato, float f, bool fadeOut)
        {
            if (f <= 0f || f >= 1f) return Vector3.zero;
            return strength * ((float)Math.Sin(2 * Math.PI * Math.Max(1, vibrato) * f) * (fadeOut ? 1f - f : 1f));
        }

        // even speed along straight segments from the current position
        internal static Tweener DOPath(this Transform target, Vector3[] waypoints, float duration, bool local)
        {
            // No path type is taken: DOTween can also run a CatmullRom curve through the
            // waypoints, while here every path is straight lines between them.
            var points = new List<Vector3>();
            Func<Vector3> get = () => local ? target.localPosition : target.position;
            return Make(target, () =>
            {
                points.Clear();
                points.Add(get());
                points.AddRange(waypoints);
                return 0f;
            }, f =>
            {
                var p = PointAt(points, f);
                if (local) target.localPosition = p; else target.position = p;
            }, 1f, duration, LerpFloat);
        }

        static Vector3 PointAt(List<Vector3> points, float f)
        {
            float total = 0f;
            for (int i = 1; i < points.Count; i++) total += (points[i] - points[i - 1]).magnitude;
            float left = total * Math.Max(0f, Math.Min(1f, f));
            for (int i = 1; i < points.Count; i++)
            {
                float len = (points[i] - points[i - 1]).magnitude;
                if (left <= len && len > 0f) return Vector3.Lerp(points[i - 1], points[i], left / len);
                left -= len;
            }
            return points[points.Count - 1];
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static int DOPause(this Component target) { return TweenManager.ForEach(target, t => t.playing = false); }

        public static int DORestart(this Component target, bool includeDelay = true) { return DOTween.Restart(target, includeDelay); }

        public static int DORewind(this Component target, bool includeDelay = true) { return TweenManager.ForEach(target, t => t.Rewind(includeDelay)); }
    }
}

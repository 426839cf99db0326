// Stand-in for DOTween (DG.Tweening): the shortcut tweens on UI and sprite components (Graphic,
// CanvasGroup, RectTransform, LayoutElement, SpriteRenderer).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(target, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(ShortcutExtensions.Snap(x, snapping), target.anchoredPosition.y), endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(target, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, ShortcutExtensions.Snap(y, snapping)), endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Tweener DOMinSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(target, () => new Vector2(target.minWidth, target.minHeight), v =>
            {
                target.minWidth = ShortcutExtensions.Snap(v.x, snapping);
                target.minHeight = ShortcutExtensions.Snap(v.y, snapping);
            }, endValue, duration, LerpVector2);
        }

        public static Tweener DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(target, () => new Vector2(target.preferredWidth, target.preferredHeight), v =>
            {
                target.preferredWidth = ShortcutExtensions.Snap(v.x, snapping);
                target.preferredHeight = ShortcutExtensions.Snap(v.y, snapping);
            }, endValue, duration, LerpVector2);
        }

        public static Tweener DOFlexibleSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(target, () => new Vector2(target.flexibleWidth, target.flexibleHeight), v =>
            {
                target.flexibleWidth = ShortcutExtensions.Snap(v.x, snapping);
                target.flexibleHeight = ShortcutExtensions.Snap(v.y, snapping);
            }, endValue, duration, LerpVector2);
        }

        static Vector2 LerpVector2(Vector2 a, Vector2 b, float f) { return new Vector2(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f); }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration, ShortcutExtensions.LerpFloat);
        }
    }
}

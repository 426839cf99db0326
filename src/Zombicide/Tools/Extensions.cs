/*
 * Extension helpers: an in-place random shuffle for lists and an alpha setter for UI images.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Tools
{
    public static class Extensions
    {
        public static void Shuffle<T>(this IList<T> list)
        {
            var n = list.Count;
            for (var i = 0; i < n - 1; i++)
            {
                // The integer Range excludes its upper bound, so j lies in [i, n-1], giving an
                // unbiased Fisher–Yates shuffle.
                var j = Random.Range(i, n);
                var tmp = list[i]; list[i] = list[j]; list[j] = tmp;
            }
        }

        public static void SetAlpha(this UnityEngine.UI.Image image, float alpha)
        {
            // Alpha outside 0–1 is ignored and leaves the colour unchanged.
            if (alpha < 0 || alpha > 1)
            {
                return;
            }
            var tempColor = image.color;
            tempColor.a = alpha;
            image.color = tempColor;
        }

    }
}

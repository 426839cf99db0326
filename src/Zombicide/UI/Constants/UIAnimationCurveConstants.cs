/*
 * Supplies a linear 0-to-1 animation curve that is built anew on every read of the property.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Constants
{
    public static class UIAnimationCurveConstants
    {
        public static AnimationCurve LINEAR_CURVE
        {
            get { return new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f)); }
        }
    }
}

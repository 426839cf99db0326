/*
 * Contract for a soft mask that swaps in replacement materials, releases them, and updates masking
 * on child transforms.
 */
using UnityEngine;

namespace SoftMasking
{
    public interface ISoftMask
    {
        bool isAlive { get; }
        bool isMaskingEnabled { get; }

        Material GetReplacement(Material original);
        void ReleaseReplacement(Material replacement);
        void UpdateTransformChildren(Transform transform);
    }
}

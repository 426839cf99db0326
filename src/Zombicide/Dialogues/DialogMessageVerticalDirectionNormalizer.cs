/*
 * Un-mirrors a dialog message vertically on enable by negating the local y scale when the world y
 * scale is negative, then disables itself.
 */
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.Dialogues
{
    public class DialogMessageVerticalDirectionNormalizer : MonoBehaviour
    {
        private void OnEnable()
        {
            StartCoroutine(OnEnableCoroutine());
        }

        private IEnumerator OnEnableCoroutine()
        {
            // A zero scale gives no sign, so it waits one frame and checks once more; if it is
            // still zero, nothing flips.
            if (transform.lossyScale.y == 0f)
            {
                yield return null;
            }

            if (transform.lossyScale.y < 0f)
            {
                Vector3 localScale = transform.localScale;
                localScale.y = -localScale.y;
                transform.localScale = localScale;
            }

            enabled = false;
        }
    }
}

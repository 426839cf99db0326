/*
 * Un-mirrors a dialog message horizontally on enable by negating the local x scale when the world
 * x scale is negative, then disables itself.
 */
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.Dialogues
{
    public class DialogMessageHorizontalDirectionNormolizer : MonoBehaviour
    {
        private void OnEnable()
        {
            StartCoroutine(OnEnableCoroutine());
        }

        private IEnumerator OnEnableCoroutine()
        {
            // A zero scale gives no sign, so it waits one frame and checks once more; if it is
            // still zero, nothing flips.
            if (transform.lossyScale.x == 0f)
            {
                yield return null;
            }

            if (transform.lossyScale.x < 0f)
            {
                Vector3 localScale = transform.localScale;
                localScale.x = -localScale.x;
                transform.localScale = localScale;
            }

            enabled = false;
        }
    }
}

/*
 * Gives other code read-only access to a serialized world-space text component so that code can
 * set the text.
 */
namespace Selrolor.Zombicide.Ingame.OnBoard
{
    using UnityEngine;

    public class OnBoardAttackDamageEffect : MonoBehaviour
    {
        [SerializeField]
        private TMPro.TextMeshPro _text;

        public TMPro.TextMeshPro Text
        {
            get { return _text; }
        }
    }
}

/*
 * Exposes inspector-assigned anchor transforms on the result screen for character holders and
 * immediate rewards, returning the arrays themselves rather than copies.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreen : MonoBehaviour
    {
        [SerializeField] private Transform[] _characterHolders;
        [SerializeField] private Transform[] _immediateRewards;

        public Transform[] CharacterHolders
        {
            get { return _characterHolders; }
        }

        public Transform[] ImmediateRewards
        {
            get { return _immediateRewards; }
        }
    }
}

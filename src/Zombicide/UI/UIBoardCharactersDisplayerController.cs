/*
 * Creates one icon per board character under iconsHolder, resets its local position and scale,
 * initialises it and keeps it in CharacterIcons. BoardGameController.Instance must exist when Init
 * runs.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIBoardCharactersDisplayerController : MonoBehaviour
    {
        [SerializeField]
        private UIBoardCharacterIconController iconPrefab;
        [SerializeField]
        private Transform iconsHolder;

        public System.Collections.Generic.List<UIBoardCharacterIconController> CharacterIcons = new System.Collections.Generic.List<UIBoardCharacterIconController>();

        /// <summary>
        /// Each call appends a new set of icons; earlier ones are not removed.
        /// </summary>
        public void Init()
        {
            var boardController = BoardGameController.Instance;
            foreach (var ch in boardController.BoardCharacters)
            {
                var icon = Instantiate(iconPrefab, iconsHolder);
                icon.transform.localPosition = Vector3.zero;
                icon.transform.localScale = Vector3.one;
                // A null character yields a hidden icon that is still added to the list.
                icon.Init(ch);
                CharacterIcons.Add(icon);
            }               
        }        
    }
}

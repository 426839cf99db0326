/*
 * A pooled world-space text label that shows one speech line; the nested pool passes the spawn
 * string on to the TextMeshPro text.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class BoardCharacterSpeechesView : MonoBehaviour
    {
        #region Serialized Fields

        [SerializeField]
        private TextMeshPro textComponent;

        #endregion
        
        #region Methods

        private void Reinitialize(string text)
        {
            // If no text component is assigned, the label keeps whatever text it showed before.
            if (null == textComponent)
            {
                return;
            }
            
            textComponent.text = text;
        }

        #endregion
        
        #region Pool Class

        public class Pool : MonoMemoryPool<string, BoardCharacterSpeechesView>
        {
            /// <summary>
            /// Zenject calls this on each Spawn, with the string given to Spawn.
            /// </summary>
            protected override void Reinitialize(string text, BoardCharacterSpeechesView item)
            {
                item.Reinitialize(text);
            }
        }

        #endregion
    }
    
}

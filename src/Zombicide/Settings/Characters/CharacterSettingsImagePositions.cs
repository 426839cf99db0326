/*
 * Stores per-id image offset and scale values in a ScriptableObject asset.
 */
using Selrolor.Zombicide.Backend.Types;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Settings.Characters
{
    [Serializable]
    public struct CharacterSettingsImagePosition : IId
    {
        public string id;
        public Vector2 position;
        public Vector2 scale;

        public string Id { get { return id; } }
    }

    [CreateAssetMenu(menuName = "Zombicide/Characters/ImagePositions")]
    public class CharacterSettingsImagePositions : ScriptableObject
    {
        [SerializeField]
        private CharacterSettingsImagePosition[] postions;
        /// <summary>
        /// Searches from the end of the array, so when an id appears twice the later entry wins. An
        /// unknown id gets a default with zero position and unit scale instead of failing.
        /// </summary>
        public CharacterSettingsImagePosition GetImagePostionById(string id)
        {
            for (int i = postions.Length - 1; i >= 0; i--)
            {
                var img = postions[i];
                if (string.Equals(img.Id, id))
                {
                    return img;
                }
            }
            return new CharacterSettingsImagePosition() { id = id, position = Vector2.zero, scale = Vector2.one };
        }
    }
}

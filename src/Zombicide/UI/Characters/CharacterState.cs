using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters
{
    /// <summary>
    ///  Character state comparing to configured limitations
    /// </summary>
    public enum CharacterState
    {
        /// <summary>
        /// Character can be unlocked
        /// </summary>
        toUnlock,

        /// <summary>
        /// Charcater can be promoted
        /// </summary>
        toPromote = 2,

        /// <summary>
        /// Character can be upgraded
        /// </summary>
        toUpgrade
    }
}

/*
 * Defines zombie types and, separately, zombie species, so a zombie can combine a type with a
 * species.
 */
using UnityEngine;

namespace Selrolor.Zombicide {
    public enum ZombieType {
        WALKER,
        RUNNER,
        FATTY,
        ABOMINATION,
        ABOMB,

        /// <summary>
        /// Set to 99, leaving a gap after ABOMB's 4.
        /// </summary>
        OTHER = 99
    }

    public enum ZombieSpecies {
        STANDARD,
        TOXIC,
        BERSERKER
    }
}

/*
 * Display states of the character profile, from default through upgrade, level-up, unlock and
 * rank-up.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public enum CharacterProfileState
    {
        defaultState,
        upgradeState,
        levelUpState,
        unlockState,
        rankUpState
    }
}

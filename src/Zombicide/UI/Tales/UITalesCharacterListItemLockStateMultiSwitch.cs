/*
 * Switches between inspector-configured variants according to the lock state of a tales list row,
 * and treats a missing row as Unavailable.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Tales
{
    #region UITalesCharacterListItemLockStateMultiSwitchVariant

    /// <summary>
    /// A concrete, non-generic serializable subclass, so Unity can store and edit the variant array
    /// in the inspector.
    /// </summary>
    [Serializable]
    public sealed class UITalesCharacterListItemLockStateMultiSwitchVariant : UIMultiSwitchVarian<UITalesCharacterListItemLockState>
    {


    }

    #endregion

    public sealed class UITalesCharacterListItemLockStateMultiSwitch : UIMultiSwitch<UITalesCharacterListItemData, UITalesCharacterListItemLockState>
    {
        #region Serialized fields

        [SerializeField] public UITalesCharacterListItemLockStateMultiSwitchVariant[] variants;

        #endregion

        #region Overrides of UIMultiSwitch<UITalesCharacterListItemData,UITalesCharacterListItemLockState>

        protected override UIMultiSwitchVarian<UITalesCharacterListItemLockState>[] GetVariants()
        {
            return variants;
        }

        protected override UITalesCharacterListItemLockState GetValue()
        {
            // A null row maps to Unavailable, the same state LockState gives for a row with no
            // character or no first mission.
            return Data != null ? Data.LockState : UITalesCharacterListItemLockState.Unavailable;
        }

        #endregion
    }
}

/*
 * Two UI actions that unlock a character through BackendCharacterHelper.UnlockCharacter: one
 * unlocks the character bound as data, the other a character picked in the inspector. They differ
 * only in the unlock reason they pass, Bought versus MissionReward.
 */
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide.Constants;
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.UI;

namespace GameAssets.Scripts.UI.Character.Unlock
{
    public class UIUnlockCharacterAction : UIAction<ICharacter>
    {
        protected override void Execution()
        {
            // Nothing is unlocked when no character is bound.
            if (Data == null)
                return;

            // The bound character's Id is mapped back to its constant entry, which is the form the
            // helper takes.
            BackendCharacterHelper.UnlockCharacter(
                ConstantsCharacters.GetCharacterById(Data.Id), 
                AmplitudeContentUnlockReason.Bought,
                true);
        }
    }

    public class UIUnlockSpecifiedCharacterAction : UIAction
    {
        [SerializeField]
        public ConstantsCharacters.Character Character;

        protected override void Execution()
        {
            BackendCharacterHelper.UnlockCharacter(
                this.Character,
                AmplitudeContentUnlockReason.MissionReward,
                true);
        }
    }
}

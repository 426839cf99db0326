/*
 * Picks the single ability a rank's next update introduces or raises and installs it, along with
 * its unlock level, into the child views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using TMPro;

using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Characters.Abilities;
using Selrolor.Zombicide.UI.Constants;


namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankAbilitiesNextNewInstaller : UIView<ICharacterRank>, IUIContainer<ICharacterStaticInfo>
    {
        private ICharacterStaticInfo		    _staticInfo;
        private UICharacterAbilityData          _abilityData;


        public void Install(ICharacterStaticInfo value)
        {
            _staticInfo = value;
        }

        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            IAbilityLevel       ability = null;
            int                 position = 0;
            IList<IAbilityLevel>       levels = Data.AbilitiesLevels;
            var next = (Data as ICharacterRankUpdatable)?.NextUpdate;
            IList<IAbilityLevel>       nextLevels = next != null ? next.AbilitiesLevels : null;

            // With no next update, it falls back to the last current ability.
            if (nextLevels == null)
            {
                ability = levels[levels.Count - 1];
                position = levels.Count - 1;
            }
            else if (nextLevels.Count > levels.Count)
            {
                ability = nextLevels[nextLevels.Count - 1];
                position = nextLevels.Count - 1;
            }
            else
            {
                // The loop does not break, so the highest raised slot wins; if no slot rises,
                // ability stays null and position stays 0.
                for (int i = 0; i < levels.Count; i++) 
                {
                    if (levels[i].Number < nextLevels[i].Number)
                    {
                        ability = nextLevels[i];
                        position = i;
                    }
                }
            }

            _abilityData.unlockLevel = UIAbilityConstants.GetUnlockLevelNumber(_staticInfo.Rarity, position);
            UIContainer<IAbilityLevel>.InstallInChildren(this, ability);
            UIContainer<UICharacterAbilityData>.InstallInChildren(this, _abilityData);
        }
    }
}

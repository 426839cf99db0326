/*
 * Switches on the number that the gacha's parent returns from UIGachaPalaroidsCount for this
 * reward's delta, or 0 when no gacha is set.
 */
using Selrolor.Zombicide.Backend.Inventories;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public class UICharactersGachaRewardCountPalaroidsSwitch : UINumericSwitch<UICharactersGachaRewardWithStatistic>
    {
        protected override float GetValue()
        {
            return Data.Gacha == null ? 0 : Data.Gacha.Parent.UIGachaPalaroidsCount(Data.Reward.Delta);
        }
    }
}

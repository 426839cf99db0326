/*
 * Checks that two switch components run a matching variant once and do not run it again on a later
 * input. One switch follows the money currency's group through a money removal; the other is
 * installed twice with equal list item data.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Currencies;
using Selrolor.Zombicide.UI.Tales;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class SwitchRulesTests
    {
        [Fact]
        public void SwitchRunsItsVariantAgainOnlyWhenItsValueChanges()
        {
            var data = TestPlayer.Boot();
            var money = data.Currencies["mn_money"];
            var executed = 0;
            var variant = new UICurrencyGroupSwitch.UICurrencyGroupSwitchVarian { value = money.Group, onExecuted = new UnityEvent() };
            variant.onExecuted.AddListener(() => executed++);
            var groupSwitch = new GameObject("MoneyGroup").AddComponent<UICurrencyGroupSwitch>();
            // variants is set by name through the test helper, unlike the direct assignment in the
            // multi-switch test below.
            TestPlayer.Set(groupSwitch, "variants", new[] { variant });
            UIContainer<ICurrency>.Install(groupSwitch, money);
            Runtime.RunFrame();

            data.Inventory.DirectModification.RemoveFromInventory("mn_money", 100).Done();
            Runtime.RunFrame();

            // One run in total across the install and the money removal, so the removal did not
            // run the variant again.
            Assert.Equal(1, executed);
        }

        [Fact]
        public void MultiSwitchRunsItsVariantAgainOnlyWhenItsValueChanges()
        {
            var executed = 0;
            var lockSwitch = new GameObject("TaleLock").AddComponent<UITalesCharacterListItemLockStateMultiSwitch>();
            lockSwitch.variants = new[]
            {
                new UITalesCharacterListItemLockStateMultiSwitchVariant { values = new[] { UITalesCharacterListItemLockState.Unavailable }, onExecuted = new UnityEvent() },
            };
            lockSwitch.variants[0].onExecuted.AddListener(() => executed++);
            // The frame runs before the installs so both of them happen on a started component.
            Runtime.RunFrame();

            lockSwitch.Install(new UITalesCharacterListItemData(null, null));
            lockSwitch.Install(new UITalesCharacterListItemData(null, null));

            // Both installs carry equal data and only the Unavailable variant exists, so the
            // single run shows the second install was skipped.
            Assert.Equal(1, executed);
        }
    }
}

using System.Linq;
using Selrolor.Zombicide.Achivements;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Achievements;
using Selrolor.Zombicide.UI.DB.Trading;
using Selrolor.Zombicide.UI.Lists;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class CampScreensTests
    {
        /// <summary>Clicks the button of that name under the parent (a window, a screen), as a person would</summary>
        internal static void Click(Component parent, string button)
        {
            parent.GetComponentsInChildren<Button>(true).Single(b => b.name == button).onClick.Invoke();
        }

        /// <summary>Opens the window and runs until its list holds the item's component that matches</summary>
        internal static T ListItem<T>(UIWindowID window, System.Func<T, bool> match) where T : Component
        {
            var list = UIWindowsManager.Instance.Open(window);
            T item = null;
            Runtime.RunUntil(() => (item = list.GetComponentsInChildren<T>().FirstOrDefault(match)) != null, 100);
            return item;
        }

        [Fact]
        public void WeaponLevelUpPopupTradesTheWeaponsLevel()
        {
            var data = TestPlayer.Boot();
            var weapon = data.Weapons.Values.First();
            var money = data.Currencies["mn_money"].Count;
            IBackendInventoryChanges changes = null;
            data.Inventory.InventoryChanged += c => changes = c;
            ListItem<UIListItemSelectAction>(UIWindowID.weapon_inventory, item => item.Data?.Data == weapon).GetComponent<Button>().onClick.Invoke();

            Click(UIWindowsManager.Instance.GetWindow(UIWindowID.weapon_profile), "LevelUpButton");
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.weapon_level_up);
            var trade = window.GetComponentInChildren<UIDbTradePromisedAction<IWeaponLevel>>(true);
            IBackendInventoryChanges result = null;
            trade.OnResolvedEvent.AddListener(() => result = UIDbTradePromisedAction.CurrentResult.Result);
            Click(window, "LevelUpButton");
            Runtime.RunUntil(() => result != null, 100);

            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.weapon_level_up));
            Assert.Same(weapon.Level, trade.Data);
            Assert.NotNull(result);
            Assert.Same(result, changes);
            Assert.Equal(money - 150, data.Currencies["mn_money"].Count);
        }

        [Fact]
        public void SurvivorUnlockWithoutFundsOpensTheTradingCheckInstead()
        {
            var data = TestPlayer.Boot();
            var amy = data.Characters["ch_amy"];
            var changed = false;
            data.Inventory.InventoryChanged += c => changed = true;
            var window = UIWindowsManager.Instance.Open(UIWindowID.character_profile);
            UIContainer<ICharacter>.InstallInChildren(window, amy);
            var trade = window.GetComponentInChildren<UICharacterUnlockTradePromisedAction>();
            var refused = false;
            trade.OnExecutionNotAllowedEvent.AddListener(() => refused = true);

            Click(window, "UnlockButton");
            Runtime.RunFrame();

            Assert.True(refused);
            Assert.False(trade.IsExecuted);
            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.traiding_check));
            Assert.False(changed);
            Assert.Equal(0, data.Currencies["cc_amy"].Count);
        }

        [Fact]
        public void AchievedGroupIsNotifiedAndItsRewardClaimed()
        {
            var data = TestPlayer.Boot();
            var group = data.Achievements["ac_kill_zombies_group"];
            var achievement = group.Achievements[0];
            var notification = Object.FindObjectOfType<UIAchievementNotificationController>();
            var gold = data.Currencies["mn_gold"].Count;

            achievement.UpdateAchievementProgress(10).Done();
            var position = notification.GetComponent<RectTransform>();
            Assert.Equal(200f, position.anchoredPosition.y);

            Runtime.RunUntil(() => position.anchoredPosition.y == 0f, 100);

            Assert.Equal(0f, position.anchoredPosition.y);
            var window = UIWindowsManager.Instance.Open(UIWindowID.achievements);
            UIContainer<IBackendAchievement>.InstallInChildren(window, achievement);
            Click(window, "ClaimButton");
            Runtime.RunUntil(() => achievement.GetAchievementState().IsReceived, 100);
            Assert.True(achievement.GetAchievementState().IsReceived);
            Assert.Equal(gold + 5, data.Currencies["mn_gold"].Count);
        }

        [Fact]
        public void GroupAchievedWithoutNotificationIsQueuedUntilOneConnects()
        {
            var data = TestPlayer.Boot();
            var group = data.Achievements["ac_kill_zombies_group"];
            var notification = Object.FindObjectOfType<UIAchievementNotificationController>();
            notification.gameObject.SetActive(false);

            group.Achievements[0].UpdateAchievementProgress(10).Done();
            group.Achievements[0].UpdateAchievementProgress(1).Done();

            Assert.True(ReferenceEquals(group, AchievementNotificationManager.Instance.GetQueuedAchievement()));
            Assert.Null(AchievementNotificationManager.Instance.GetQueuedAchievement());
        }

        [Fact]
        public void QueuedWindowsOpenOneAtATimeWhenNoneIsOpen()
        {
            TestPlayer.Boot();
            var manager = UIWindowsManager.Instance;
            UIWindowComponent opened = null;

            manager.Enqueue(UIWindowID.new_game).Done(window => opened = window);
            manager.Enqueue(UIWindowID.settings);
            Runtime.RunFrame();

            Assert.Equal(UIWindowID.new_game, opened.Id);
            Assert.True(manager.IsQueued(UIWindowID.settings));
            Click(opened, "CloseButton");
            Runtime.RunFrame();

            Assert.False(manager.IsOpened(UIWindowID.new_game));
            Assert.True(manager.IsOpened(UIWindowID.settings));
        }
    }
}

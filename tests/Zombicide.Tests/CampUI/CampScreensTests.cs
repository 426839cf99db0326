/*
 * Shared helpers drive the camp UI by name: they press buttons found under a component, open lists
 * and survivor profiles from the camp window, and poll texts until the UI catches up. Other camp
 * test classes call them as well. The tests go through levelling a weapon and claiming its
 * achievement, and unlocking a survivor with cards while a bundle purchase is refused. They also
 * cover an achievement group queued while its notification is off, and the window queue together
 * with the back key.
 */
using System.Linq;
using Selrolor.Zombicide.Achivements;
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
        internal static void Click(Component parent, string button)
        {
            // GetComponentsInChildren skips inactive buttons, and Single throws when no button or
            // several have the name, so the test fails at once.
            parent.GetComponentsInChildren<Button>().Single(b => b.name == button).onClick.Invoke();
        }

        /// <summary>
        /// Clicks the camp button that opens the list, then polls the list window each step, up to
        /// 100, for the first item of type T that matches. It returns null if none shows up in
        /// time.
        /// </summary>
        internal static T ListItem<T>(string campButton, UIWindowID window, System.Func<T, bool> match) where T : Component
        {
            Click(UIWindowsManager.Instance.GetWindow(UIWindowID.camp), campButton);
            var list = UIWindowsManager.Instance.GetWindow(window);
            T item = null;
            // The assignment inside the predicate keeps the found item, so no second search is
            // needed.
            Runtime.RunUntil(() => (item = list.GetComponentsInChildren<T>().FirstOrDefault(match)) != null, 100);
            return item;
        }

        internal static UIWindowComponent Profile(ICharacter survivor)
        {
            // The list is opened from the camp only when it is not already open, so Profile can be
            // called again after a profile is closed.
            if (!UIWindowsManager.Instance.IsOpened(UIWindowID.character_list))
            {
                Click(UIWindowsManager.Instance.GetWindow(UIWindowID.camp), "SurvivorsButton");
            }
            var list = UIWindowsManager.Instance.GetWindow(UIWindowID.character_list);
            // Inactive items are included so the wait ends once the survivor's item exists; the
            // null-conditional covers items not yet bound to data.
            Runtime.RunUntil(() => list.GetComponentsInChildren<_UICharacterListItem>(true).Any(item => item.CharacterListItem?.Character == survivor), 100);
            // All is pressed and a frame run first, because the search below only sees active
            // items.
            Click(list, "AllButton");
            Runtime.RunFrame();
            Click(list.GetComponentsInChildren<_UICharacterListItem>().Single(item => item.CharacterListItem.Character == survivor), "SelectButton");
            Runtime.RunFrame();
            return UIWindowsManager.Instance.GetWindow(UIWindowID.character_profile);
        }

        internal static void AssertCurrencyBarShows(string currency, int count)
        {
            // The text sits at currency + "/Count" under the currency bar, e.g. "money/Count".
            var text = UIWindowsManager.Instance.GetWindow(UIWindowID.currency_bar).transform.Find(currency + "/Count").GetComponent<Text>();
            // The bar updates a few frames late, so the text is polled first; the Assert.Equal
            // after it reports the text actually shown if the wait runs out.
            Runtime.RunUntil(() => text.text == count.ToString(), 100);
            Assert.Equal(count.ToString(), text.text);
        }

        [Fact]
        public void WeaponLevelUpAdvancesItsAchievementWhoseRewardIsClaimedOnce()
        {
            var data = TestPlayer.Boot();
            var weapon = data.Weapons.Values.First();
            var money = data.Currencies["mn_money"].Count;
            var gold = data.Currencies["mn_gold"].Count;
            // The notification's anchored y starts at 200 and is expected to reach 0 once an
            // achievement is notified.
            var notification = Object.FindObjectOfType<UIAchievementNotificationController>().GetComponent<RectTransform>();
            // The null-conditional skips list items that have no data bound yet.
            ListItem<UIListItemSelectAction>("WorkshopButton", UIWindowID.weapon_inventory, item => item.Data?.Data == weapon).GetComponent<Button>().onClick.Invoke();
            Click(UIWindowsManager.Instance.GetWindow(UIWindowID.weapon_profile), "LevelUpButton");
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.weapon_level_up);
            // The trade is looked up with inactive objects included.
            var trade = window.GetComponentInChildren<UIDbTradePromisedAction<IWeaponLevel>>(true);
            var resolved = false;
            trade.OnResolvedEvent.AddListener(() => resolved = true);

            Assert.Equal(200f, notification.anchoredPosition.y);
            Click(window, "LevelUpButton");
            Runtime.RunUntil(() => resolved, 100);
            Runtime.RunFrame();

            // the weapon at its last level: the trade is no longer shown; the achievement of a weapon at level 2 is notified
            Assert.Same(weapon.Level, trade.Data);
            Assert.Equal(2, weapon.Level.Number);
            Assert.False(trade.gameObject.activeInHierarchy);
            Assert.True(Runtime.RunUntil(() => notification.anchoredPosition.y == 0f, 100));
            // The level up cost 150 money.
            AssertCurrencyBarShows("money", money - 150);

            Click(window, "CloseButton");
            Click(UIWindowsManager.Instance.GetWindow(UIWindowID.weapon_profile), "CloseButton");
            Click(UIWindowsManager.Instance.GetWindow(UIWindowID.weapon_inventory), "CloseButton");
            // The group's first achievement is kept to check its received state after the claim.
            var achievement = data.Achievements["ac_have_weapon_group"].Achievements[0];
            var item = ListItem<UIAchievementGroupInstaller>("AchievementsButton", UIWindowID.achievements, group => group.Data == data.Achievements["ac_have_weapon_group"]);
            Runtime.RunFrame();
            // The progress shows "2/2" once the weapon is at level 2.
            Assert.Equal("2/2", item.transform.Find("Progress").GetComponent<Text>().text);
            Click(item, "ClaimButton");
            Runtime.RunUntil(() => achievement.GetAchievementState().IsReceived, 100);

            // claimed once: the group shows its next achievement, not achieved, without its claim button
            Assert.True(achievement.GetAchievementState().IsReceived);
            AssertCurrencyBarShows("gold", gold + 5);
            Runtime.RunFrame();
            Assert.Empty(item.GetComponentsInChildren<Button>());
            Assert.Equal("1/2", item.transform.Find("Progress").GetComponent<Text>().text);
        }

        [Fact]
        public void SurvivorIsUnlockedFromItsProfileOnceItsCardsAreThere_HeldSurvivorHasNoUnlock_BundleIsRefusedByTheStore()
        {
            // A fresh data folder lets the final Boot(folder) reload the same saved data, to show
            // the unlock was stored.
            var folder = TestPlayer.NewDataFolder();
            var data = TestPlayer.Boot(folder);
            var amy = (IBackendCharacter)data.Characters["ch_amy"];
            var changed = false;
            // The flag shows whether the refused unlock or the bundle purchase touched the
            // inventory.
            data.Inventory.InventoryChanged += c => changed = true;
            var window = Profile(data.Characters["ch_doug"]);
            // Doug is already held, so his profile has no unlock button.
            Assert.DoesNotContain(window.GetComponentsInChildren<Button>(), button => button.name == "UnlockButton");
            Click(window, "CloseButton");
            window = Profile(amy);
            Assert.Equal("Amy", window.GetComponentInChildren<Selrolor.Zombicide.UI.Characters.UICharacterName>().UIText.text);
            var trade = window.GetComponentInChildren<UICharacterUnlockTradePromisedAction>();
            var refused = false;
            // OnExecutionNotAllowedEvent fires when the trade is refused because its cost is not
            // there.
            trade.OnExecutionNotAllowedEvent.AddListener(() => refused = true);

            Click(window, "UnlockButton");
            Runtime.RunFrame();

            // without the survivor's cards: the trading check instead, with no exchange for cards
            Assert.True(refused);
            Assert.False(trade.IsExecuted);
            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.traiding_check));
            // No currency exchange is offered, since cards cannot be bought through it.
            Assert.Empty(UIWindowsManager.Instance.GetWindow(UIWindowID.traiding_check).GetComponentsInChildren<UICurrencyExchangePromisedAction>());
            Assert.False(changed);

            // the bundle of Doug and Amy: the store stand-in does not pay
            Click(UIWindowsManager.Instance.GetWindow(UIWindowID.traiding_check), "CloseButton");
            Click(window, "CloseButton");
            // The single list item that carries a bundle is the one bought.
            var bundle = UIWindowsManager.Instance.GetWindow(UIWindowID.character_list).GetComponentsInChildren<_UICharacterListItem>().Single(item => item.CharacterListItem.CharactersBundle != null);
            Click(bundle, "BuyBundleButton");
            Runtime.RunFrame();
            // No transaction was paid, so the purchase did nothing.
            Assert.Empty(UnityEngine.Purchasing.StandIn.StoreStandIn.PaidTransactions);
            Assert.False(amy.IsInInventory);
            Assert.False(changed);

            // 12 cards are added; 2 are left after the unlock, so it takes 10.
            data.Currencies["cc_amy"].Add(12).Done();
            window = Profile(amy);
            var resolved = false;
            // The trade component found on the first opening of Amy's profile is reused here.
            trade.OnResolvedEvent.AddListener(() => resolved = true);
            Click(window, "UnlockButton");
            Runtime.RunUntil(() => resolved, 100);
            Runtime.RunFrame();

            Assert.True(amy.IsInInventory);
            Assert.Equal(2, data.Currencies["cc_amy"].Count);
            Assert.NotNull(amy.Hands.LeftHandWeapon);
            Assert.False(trade.gameObject.activeInHierarchy);
            Assert.True(window.transform.Find("Held/Training").gameObject.activeInHierarchy);
            // Booting again from the same folder reads the saved data, in which Amy is held.
            Assert.True(((IBackendCharacter)TestPlayer.Boot(folder).Characters["ch_amy"]).IsInInventory);
        }

        [Fact]
        public void GroupAchievedWithoutNotificationIsQueuedUntilOneConnects()
        {
            var data = TestPlayer.Boot();
            var group = data.Achievements["ac_have_weapon_group"];
            var notification = Object.FindObjectOfType<UIAchievementNotificationController>();
            // The notification controller is deactivated, so nothing shows the achieved group and
            // it stays queued.
            notification.gameObject.SetActive(false);

            group.Achievements[0].UpdateAchievementProgress(1).Done();
            // Progress on both of the group's achievements completes the group.
            group.Achievements[1].UpdateAchievementProgress(1).Done();

            Assert.True(ReferenceEquals(group, AchievementNotificationManager.Instance.GetQueuedAchievement()));
            // The first call returns the group and the second returns null, so a queued group is
            // handed out once.
            Assert.Null(AchievementNotificationManager.Instance.GetQueuedAchievement());
        }

        [Fact]
        public void QueuedWindowsOpenOneAtATimeWhenNoneIsOpen_TheBackKeyClosesTheTopWindow()
        {
            TestPlayer.Boot();
            var manager = UIWindowsManager.Instance;
            UIWindowComponent opened = null;

            // Enqueue returns a promise that resolves with the opened window; settings waits
            // behind new_game.
            manager.Enqueue(UIWindowID.new_game).Done(window => opened = window);
            manager.Enqueue(UIWindowID.settings);
            Runtime.RunFrame();

            Assert.Equal(UIWindowID.new_game, opened.Id);
            // Settings stays queued while new_game is open.
            Assert.True(manager.IsQueued(UIWindowID.settings));
            Click(opened, "CloseButton");
            Runtime.RunFrame();

            Assert.False(manager.IsOpened(UIWindowID.new_game));
            Assert.True(manager.IsOpened(UIWindowID.settings));
            Click(manager.GetWindow(UIWindowID.settings), "CreditsButton");
            // Escape closes only the top window, credits, and leaves settings open.
            Runtime.PressKey(KeyCode.Escape);
            Runtime.RunFrame();
            Assert.False(manager.IsOpened(UIWindowID.credits));
            Assert.True(manager.IsOpened(UIWindowID.settings));
        }
    }
}

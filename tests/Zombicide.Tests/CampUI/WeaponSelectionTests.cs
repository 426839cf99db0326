/*
 * Opens the right hand slot of ch_doug's profile and waits for the weapon selection window to list
 * exactly one item, the only weapon in the data. It then selects that item and waits for the
 * selection command to resolve. The window stays open and the weapon leaves the left hand for the
 * right.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Lists;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class WeaponSelectionTests
    {
        [Fact]
        public void ProfileHandSlotShowsTheWeaponsHeldWhoseItemPutsItsWeaponInTheHand()
        {
            var data = TestPlayer.Boot();
            var doug = data.Characters["ch_doug"];
            // Single throws unless the data holds exactly one weapon, which the one-item list
            // below relies on.
            var pistol = data.Weapons.Values.Single();
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.character_weapon_selection);
            // Fetched before the window is opened, with true so that inactive objects are searched
            // too.
            var command = window.GetComponentInChildren<UICharacterProfileWeaponSelectionCommand>(true);
            var resolved = false;
            command.OnResolvedEvent.AddListener(() => resolved = true);

            CampScreensTests.Click(CampScreensTests.Profile(doug), "RightHandButton");
            Runtime.RunUntil(() => window.GetComponentsInChildren<UIListItemSelectAction>().Length == 1, 100);
            var item = window.GetComponentInChildren<UIListItemSelectAction>();
            Assert.Same(pistol, item.Data.Data);
            CampScreensTests.Click(window, "SelectButton");
            Runtime.RunUntil(() => resolved, 100);

            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.character_weapon_selection));
            // the pistol leaves Doug's left hand for his right, kept hidden there until his level allows two hands
            Assert.Null(doug.Hands.LeftHandWeapon);
            Assert.Same(pistol, ((IBackendCharacterHands)doug.Hands).RightHand.UnhidedItem.Weapon);
        }
    }
}

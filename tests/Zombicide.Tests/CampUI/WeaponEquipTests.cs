using System.Linq;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class WeaponEquipTests
    {
        [Fact]
        public void WeaponSelectionPutsTheWeaponIntoTheSurvivorsHandSlot()
        {
            var data = CampScreensTests.Boot();
            var doug = data.Characters["ch_doug"];
            var pistol = data.Weapons.Values.Single();
            IBackendInventoryChanges changes = null;
            data.Inventory.InventoryChanged += c => changes = c;
            // as UIWeaponSelection hands the selected weapon to its command
            var select = new GameObject("WeaponSelection").AddComponent<UICharacterProfileWeaponSelectionCommand>();
            select.Character = doug;
            select.Hand = Selrolor.Zombicide.Hand.Left;
            select.Weapon = pistol;
            var resolved = false;
            select.OnResolvedEvent.AddListener(() => resolved = true);

            select.Execute();
            Runtime.RunUntil(() => resolved, 100);

            Assert.True(resolved);
            Assert.NotNull(changes);
            Assert.Same(pistol, ((ICharacterWeapon)doug.Hands.LeftHandWeapon).Weapon);
            Assert.Same(pistol, ((IBackendCharacterHands)doug.Hands).LeftHand.Item.Weapon);
        }
    }
}

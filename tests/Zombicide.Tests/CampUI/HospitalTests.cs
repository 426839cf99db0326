using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Buildings.Levels;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class HospitalTests
    {
        [Fact]
        public void InstantHealButtonPaysAndReleasesTheAdmittedSurvivor()
        {
            var data = CampScreensTests.Boot();
            var doug = data.Characters["ch_doug"];
            var admitted = false;
            data.Hospital.AddPatients(new[] { new KeyValuePair<ICharacter, int>(doug, 2) }).Then(() => { admitted = true; }).Done();
            Runtime.RunUntil(() => admitted, 100);
            var gold = data.Currencies["mn_gold"].Count;
            var window = UIWindowsManager.Instance.Open(UIWindowID.hospital);
            // the hospital's data as an installer from the backend would install it (the code has none for the hospital)
            UIContainer<IBackendHospital>.InstallInChildren(window, data.Hospital);
            var trade = window.GetComponentInChildren<UIHospitalInstantHealTradePromisedAction>();
            IBackendInventoryChanges result = null;
            trade.OnResolvedEvent.AddListener(() => result = UIDbTradePromisedAction.CurrentResult.Result);

            CampScreensTests.Click(window, "InstantHealButton");
            Runtime.RunUntil(() => result != null, 100);

            Assert.Same(data.Hospital.InstantHeal, trade.Data);
            Assert.NotNull(result);
            Assert.Empty(data.Hospital.Patients);
            Assert.True(data.Currencies["mn_gold"].Count < gold);
        }
    }
}

/*
 * Admits survivors to the hospital through its backend, then heals them from the hospital window
 * with instant-heal trades. One test pays for the hospital-wide instant heal. The other checks how
 * patients split between the healing slots and the waiting list, and that a waiting patient's own
 * item heals only that patient. Flags set by promise callbacks and OnResolvedEvent listeners let
 * Runtime.RunUntil wait for each asynchronous step.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Buildings.Levels;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class HospitalTests
    {
        [Fact]
        public void InstantHealButtonPaysAndReleasesTheAdmittedSurvivor()
        {
            var data = TestPlayer.Boot();
            var doug = data.Characters["ch_doug"];
            var admitted = false;
            // Admission is asynchronous, so the flag set in Then tells the wait when Doug is a
            // patient.
            data.Hospital.AddPatients(new[] { new KeyValuePair<ICharacter, int>(doug, 2) }).Then(() => { admitted = true; }).Done();
            Runtime.RunUntil(() => admitted, 100);
            var gold = data.Currencies["mn_gold"].Count;
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.camp), "HospitalButton");
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.hospital);
            Runtime.RunFrame();
            // The instant-heal trade is the one under the window's InstantHeal child.
            var trade = window.transform.Find("InstantHeal").GetComponentInChildren<UIHospitalInstantHealTradePromisedAction>();
            IBackendInventoryChanges result = null;
            trade.OnResolvedEvent.AddListener(() => result = UIDbTradePromisedAction.CurrentResult.Result);

            CampScreensTests.Click(window, "InstantHealButton");
            Runtime.RunUntil(() => result != null, 100);

            // That trade is bound to the hospital's own InstantHeal, not to a single patient's.
            Assert.Same(data.Hospital.InstantHeal, trade.Data);
            Assert.NotNull(result);
            // Every patient is released, and gold was spent.
            Assert.Empty(data.Hospital.Patients);
            Assert.True(data.Currencies["mn_gold"].Count < gold);
        }

        [Fact]
        public void PatientListsShowTheHealingAndTheWaitingWhoseItemHealsItsPatientAlone()
        {
            var data = TestPlayer.Boot();
            var admitted = false;
            data.Hospital.AddPatients(new[]
            {
                new KeyValuePair<ICharacter, int>(data.Characters["ch_doug"], 2),
                new KeyValuePair<ICharacter, int>(data.Characters["ch_amy"], 2)
            }).Then(() => { admitted = true; }).Done();
            Runtime.RunUntil(() => admitted, 100);
            // Patients are read by index, in the order they were admitted.
            var doug = data.Hospital.Patients[0];
            var amy = data.Hospital.Patients[1];
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.camp), "HospitalButton");
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.hospital);
            var waitingList = window.transform.Find("WaitingPatients/List");
            // The wait lasts until the waiting list holds one item: Amy, who did not get a slot.
            Runtime.RunUntil(() => waitingList.childCount == 1, 100);
            var healing = window.transform.Find("Slots/List").GetComponentsInChildren<UIHospitalInstantHealTradePromisedAction>();
            var waiting = waitingList.GetComponentsInChildren<UIHospitalInstantHealTradePromisedAction>();
            // the level's one slot holds Doug, the next slot is shown locked
            Assert.Equal(new[] { doug.InstantHeal, null }, healing.Select(item => item.Data));
            // Assert.Single returns the one waiting item, whose data is Amy's instant heal.
            Assert.Same(amy.InstantHeal, Assert.Single(waiting).Data);
            var gold = data.Currencies["mn_gold"].Count;
            var resolved = false;
            waiting[0].OnResolvedEvent.AddListener(() => resolved = true);

            waiting[0].GetComponent<Button>().onClick.Invoke();
            Runtime.RunUntil(() => resolved, 100);

            // Only Amy was released; Doug is still a patient.
            Assert.Equal(new[] { doug }, data.Hospital.Patients);
            Assert.True(data.Currencies["mn_gold"].Count < gold);
        }
    }
}

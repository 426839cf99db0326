/*
 * Checks hospital admission, persistence and healing. Two wounded survivors are admitted into a
 * one-slot hospital, and a reboot of the same data folder shows both were kept. One patient's heal
 * is then bought with gold while the other heals in real time, and a last reboot confirms the
 * empty hospital and the spent gold.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.Backend.Types;
using Xunit;
using static Zombicide.Tests.Economy.Backend;

namespace Zombicide.Tests.Economy
{
    // bu_hospital level 1: one slot, a damage point heals in 3600/600 s
    [Collection("Engine")]
    public class HospitalTests
    {
        private readonly string folder = TestPlayer.NewDataFolder();

        [Fact]
        public void WoundedAreAdmittedAndKept_OneHealsOverTimeTheOtherAtOnceForItsPrice()
        {
            var data = TestPlayer.Boot(folder);
            Await(data.Hospital.AddPatients(new[]
            {
                new KeyValuePair<ICharacter, int>(data.Characters["ch_doug"], 1),
                new KeyValuePair<ICharacter, int>(data.Characters["ch_amy"], 100)
            }));

            data = TestPlayer.Boot(folder);
            var patients = data.Hospital.Patients;
            var doug = patients.Single(patient => patient.Character.Id == "ch_doug");
            var amy = patients.Single(patient => patient.Character.Id == "ch_amy");
            Assert.Equal(BackendHospitalPatientSatus.Healing, doug.Status);
            // Doug has 1 damage point, so at most 6 s; the lower bound allows for time already
            // spent before the reboot.
            Assert.InRange(doug.HealingDuration, 1, 6);
            Assert.Equal(BackendHospitalPatientSatus.Waiting, amy.Status);
            Assert.Equal(100 * 6, amy.HealingDuration);

            // speedup: 1 gold x floor(0.01 x 600 s + 1)
            Assert.Equal(7, amy.InstantHeal.GetBuyPrice().Count);
            Await(amy.InstantHeal.Buy());
            // Sleeps past Doug's remaining time plus a one-second margin, e.g. 4 s left gives 5000
            // ms.
            Thread.Sleep((doug.HealingDuration + 1) * 1000);
            Assert.Empty(data.Hospital.Patients);

            data = TestPlayer.Boot(folder);
            Assert.Empty(data.Hospital.Patients);
            // Gold starts at 50, so buying the 7-gold heal leaves 43 after the restart.
            Assert.Equal(50 - 7, data.Currencies["mn_gold"].Count);
        }
    }
}

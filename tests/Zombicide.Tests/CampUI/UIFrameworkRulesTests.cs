/*
 * Checks that the legendary availability component on the money currency raises one unavailable
 * event and no available event across its start and a money removal. The removal does raise
 * PropertyChanged on the currency, yet no further availability event follows. The component's two
 * events are non-public fields, reached by reflection through the Event helper.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Currencies;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class UIFrameworkRulesTests
    {
        /// <summary>
        /// Walks from the runtime type up through each base type because DeclaredOnly with
        /// NonPublic sees only fields declared on the type being searched. Throws
        /// MissingFieldException when no type in the chain declares the field, and the cast throws
        /// if the field holds something other than a UnityEvent.
        /// </summary>
        private static UnityEvent Event(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return (UnityEvent)info.GetValue(target);
                }
            }
            throw new System.MissingFieldException(target.GetType().Name, field);
        }

        [Fact]
        public void AvailabilityFiresOnStartThenOnlyWhenItsStateChanges()
        {
            var data = TestPlayer.Boot();
            var money = data.Currencies["mn_money"];
            var changed = 0;
            ((System.ComponentModel.INotifyPropertyChanged)money).PropertyChanged += (s, e) => changed++;
            var availability = new GameObject("MoneyLegendary").AddComponent<UICurrencyLegendaryAvailability>();
            int available = 0, unavailable = 0;
            Event(availability, "onAvailable").AddListener(() => available++);
            Event(availability, "onUnavailable").AddListener(() => unavailable++);
            UIContainer<ICurrency>.Install(availability, money);
            Runtime.RunFrame();

            data.Inventory.DirectModification.RemoveFromInventory("mn_money", 100).Done();
            Runtime.RunFrame();

            // The count above zero shows the currency did notify, so the zero and one below
            // reflect what the component chose to raise.
            Assert.True(changed > 0);
            Assert.Equal(0, available);
            Assert.Equal(1, unavailable);
        }
    }
}

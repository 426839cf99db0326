/*
 * Chooses a visual variant by mission goal type, plugging IMissionGoal data into the generic
 * UISwitch base.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    /// <summary>
    /// A concrete, non-generic variant type so Unity can serialize the variants array in the
    /// inspector.
    /// </summary>
    [Serializable]
    public sealed class UIMissionGoalTypeVariant : UISwitchVarian<MissionGoalType>
    { }

    public class UIMissionGoalTypeSwitch : UISwitch<IMissionGoal, MissionGoalType>
    {
        [SerializeField]
        private UIMissionGoalTypeVariant[] _variants;

        protected override MissionGoalType GetValue()
        {
            // Without a goal, the switch falls back to the kill_all_zombies variant.
            if (Data == null)
            {
                return MissionGoalType.kill_all_zombies;
            }

            return Data.GoalType;
        }

        protected override UISwitchVarian<MissionGoalType>[] GetVariants()
        {
            return _variants;
        }
    }
}

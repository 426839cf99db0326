/*
 * Holds inspector-assigned references to the combat helper UI pieces (dice roller, zombie
 * selector, combat-phase warning, experience flyer) and exposes each through a read-only property.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class ActionHelpersUI : MonoBehaviour
    {
        [SerializeField]
        private DiceRollerUI _diceRollerUI;

        [SerializeField]
        private UIZombieSelector _zombieSelector;
        
        [SerializeField]
        private UICombatPhaseWarning _attackWarning;

        [SerializeField]
        private UIExperienceFlyer _experienceFlyer;

        public DiceRollerUI DiceRollerUI { get { return _diceRollerUI; } }
        public UIZombieSelector UIZombieSelector { get { return _zombieSelector; } }
        public UICombatPhaseWarning AttackWaring { get { return _attackWarning; } }
        public UIExperienceFlyer ExperienceFlyer { get { return _experienceFlyer; } }        
    }
}

/*
 * Animates a counter that counts up from zero to the fire power of the next level update, as
 * computed by FirePowerHelper. Nothing changes when Data is null, the level is not updatable, or
 * it has no next update.
 */
using Selrolor.Zombicide.UI.Effects;
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    [RequireComponent(typeof(UITextCounterEffect))]
    public class UIWeaponFirePowerAnimatedText : UITextView<IWeaponLevel>
    {
        [SerializeField] UITextCounterEffect _counterEffect = null;

        protected override void Awake()
        {
            base.Awake();

            if (null == _counterEffect)
            {
                _counterEffect = GetComponent<UITextCounterEffect>();
            }
        }

        public override void Refresh()
        {
            if (null != UIText &&  null != _counterEffect && null != Data)
            {
                var nextUpdate = (Data is IWeaponLevelUpdatable) ? (Data as IWeaponLevelUpdatable).NextUpdate : null;

                if (null == nextUpdate)
                {
                    return;
                }

                _counterEffect.CurrentCount = 0;
                // The helper's result is used as the target with no rounding or conversion, and
                // MaxCount is set to match it.
                _counterEffect.TargetCount = FirePowerHelper.WeaponFirePower(nextUpdate);
                _counterEffect.MaxCount = _counterEffect.TargetCount;
            }
        }
    }
}

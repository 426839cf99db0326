/*
 * Animates a counter that counts up from zero to the next level update's maximum regular damage.
 * Refresh does nothing when no level is bound, the level is not updatable, or it has no next
 * update.
 */
using Selrolor.Zombicide.UI.Effects;
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    [RequireComponent(typeof(UITextCounterEffect))]
    public class UIWeaponDamageAnimatedText : UITextView<IWeaponLevel>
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
            if (null != UIText && null != _counterEffect && null != Data)
            {
                var nextUpdate = (Data is IWeaponLevelUpdatable) ? (Data as IWeaponLevelUpdatable).NextUpdate : null;

                if(null == nextUpdate)
                {
                    return;
                }
                
                var stats = nextUpdate.Stats;
                var precision = nextUpdate.Stats.Precision;

                _counterEffect.CurrentCount = 0;
                // Maximum regular damage is base damage times the precision's max factor, rounded.
                // For example, 40 × 1.25 gives 50, and both TargetCount and MaxCount become 50.
                _counterEffect.TargetCount = Mathf.RoundToInt(stats.Damage * precision.MaxRegularDamageFactor);
                _counterEffect.MaxCount = _counterEffect.TargetCount;
            }
        }
    }
}

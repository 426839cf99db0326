/*
 * Animates a counter that counts up from zero to the next level update's accuracy, shown as a
 * whole percentage. When the level is not updatable or has no next update, Refresh returns early
 * and the counter keeps its previous values.
 */
using Selrolor.Zombicide.UI.Effects;
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    [RequireComponent(typeof(UITextCounterEffect))]
    public class UIWeaponAccuracyAnimatedText : UITextView<IWeaponLevel>
    {
        [SerializeField] UITextCounterEffect _counterEffect = null;

        protected override void Awake()
        {
            base.Awake();

            // Uses the sibling component when the serialized reference was left empty;
            // RequireComponent ensures one is present on the same GameObject.
            if (null == _counterEffect)
            {
                _counterEffect = GetComponent<UITextCounterEffect>();
            }
        }

        public override void Refresh()
        {
            if (null != UIText && null != _counterEffect)
            {
                var nextUpdate = (Data is IWeaponLevelUpdatable) ? (Data as IWeaponLevelUpdatable).NextUpdate : null;

                if (null == nextUpdate)
                {
                    return;
                }

                var accuracy = null != nextUpdate ? nextUpdate.Stats.Accuracy : 0;

                _counterEffect.CurrentCount = 0;
                // Accuracy is a fraction, so 0.85 becomes a target of 85, and MaxCount is set to
                // the same value.
                _counterEffect.TargetCount = Mathf.RoundToInt(accuracy * 100);
                _counterEffect.MaxCount = _counterEffect.TargetCount;
            }
        }
    }
}

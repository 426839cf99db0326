/*
 * Shows the remaining uses of a per-mission or per-turn limited skill above a character's head,
 * and hides itself for any other skill mode. When the usage count has risen since the last
 * refresh, it shakes and spawns a flying minus as a child. OnEnable and the shake's completion
 * reset the rotation so the counter doesn't stay tilted.
 */
using DG.Tweening;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIAboveHeadSkillCounter : UIView<BoardSkill>
    {
        [SerializeField]
        private Text _text;
        [SerializeField] 
        private UIAboveHeadSkilFlying _flyingMinusPrefab;

        /// <summary>
        /// Starts at 0, so the first refresh of a skill already used once also shakes and spawns a
        /// minus.
        /// </summary>
        private int _lastValue = 0;
        
        private void OnEnable()
        {
            transform.rotation = Quaternion.identity;
        }

        private void OnComplete()
        {
            transform.rotation = Quaternion.identity;
        }

        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }
            
            if (Data.SkillMode == ConstantsSkills.SkillMode.limited_per_mission || Data.SkillMode == ConstantsSkills.SkillMode.limited_per_turn)
            {
                gameObject.SetActive(true);

                // Only increases animate; a drop in usages, such as a reset, just updates the
                // stored value.
                if (_lastValue < Data.UsagesCount)
                {
                    transform.DOShakeRotation(0.5f, new Vector3(0, 0, 30), 20, 40).OnComplete(OnComplete);
                    Instantiate(_flyingMinusPrefab, transform, false);
                }
                _lastValue = Data.UsagesCount;

                // Remaining uses are the limit minus usages: a limit of 3 with 1 used shows "2".
                // Per-mission limits are yellow and per-turn limits white.
                _text.text = "" + (Data.LimitOfUsing - Data.UsagesCount);

                _text.color = Data.SkillMode == ConstantsSkills.SkillMode.limited_per_mission ? Color.yellow : Color.white;;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
    
}

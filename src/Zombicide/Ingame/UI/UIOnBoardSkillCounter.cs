/*
 * Shows how many uses a limited skill has left and shows a minus marker when the usage count has
 * gone up for the same skill. Skills without a per-mission or per-turn limit, or with no uses
 * left, hide the whole counter.
 */
using UnityEngine;
using UnityEngine.UI;

using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIOnBoardSkillCounter : UIView<BoardSkill>
    {
        [SerializeField] Text _text;
        [SerializeField] GameObject _minusObject;
        private int _lastValue;
        private BoardSkill _lastSkill;

        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        protected override bool IsRefreshableInInactiveState()
        {
            return true;
        }

		public override void Refresh()
		{
			if (Data == null) {
				return;
			}

			if (_minusObject != null) 
				_minusObject.gameObject.SetActive (false);

			if (Data.SkillMode == ConstantsSkills.SkillMode.limited_per_mission || Data.SkillMode == ConstantsSkills.SkillMode.limited_per_turn) {
				//for minus anim only
				if (_lastSkill == Data && _lastValue < Data.UsagesCount) {
					if (_minusObject != null) {
						var minusText = _minusObject.GetComponentInChildren<Text> ();
						if (minusText != null)
							minusText.color = Data.SkillMode == ConstantsSkills.SkillMode.limited_per_mission ? Color.black : Color.white;
						_minusObject.SetActive (true);
					}
				} else {
					if (_minusObject != null)
						_minusObject.gameObject.SetActive (false);
				}
				_lastSkill = Data;
				_lastValue = Data.UsagesCount;

				//normal handling
				if(Data.LimitOfUsing > Data.UsagesCount)
				{
					gameObject.SetActive(true);
					// Remaining uses are limit minus usages, so limit 3 with 1 used shows 2; text
					// is black for per-mission and white for per-turn.
					_text.text = string.Empty+(Data.LimitOfUsing - Data.UsagesCount);
					_text.color = Data.SkillMode == ConstantsSkills.SkillMode.limited_per_mission ? Color.black : Color.white;
				}
				else
				{
					gameObject.SetActive(false);
				}
			} else {
				gameObject.SetActive (false);
			}
        }
    }
}

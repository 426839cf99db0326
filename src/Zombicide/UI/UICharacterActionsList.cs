/*
 * Awake spawns three active default items and nine hidden extra-action icons. Refresh then shows
 * one icon per unit of each extra-action skill's main value across the rank's ability levels and
 * hides the rest.
 */
namespace Selrolor.Zombicide.UI
{
	using System.Collections.Generic;
	using Zombicide.Backend.Types;
	using Zombicide.Constants;
	using UnityEngine;

	public class UICharacterActionsList : UIView<ICharacterRank>
	{
		/// <summary>
		/// Default items are created once in Awake, and Refresh never changes them.
		/// </summary>
		private const int DefaultActionsCount = 3;
		/// <summary>
		/// Size of the icon pool. Extra actions beyond it are not shown.
		/// </summary>
		private const int ExtraActionsCount = 9;

		public override void Refresh()
		{
			if (this.Data == null)
			{
				return;
			}
			IList<IAbilityLevel> levels = this.Data.AbilitiesLevels;
			int actionCounter = 0;
			for (int i = 0; i < levels.Count; i++)
			{
				IList<ISkill> skills = levels[i].Skills;
				for (int j = 0; j < skills.Count; j++)
				{
					if (skills[j].Mode == ConstantsSkills.GetSkillModeId(ConstantsSkills.SkillMode.extra_action))
					{
						// A skill whose MainValue is 2 takes two slots. For example, values 2 and
						// 1 fill icons 0 to 2 and leave 3 to 8 hidden.
						for (int skillCounter = 0; skillCounter < skills[j].MainValue; skillCounter++)
						{
							if (actionCounter >= this._uiActionIcons.Length)
							{
								// This only leaves the inner loop. Later skills reach it at once,
								// so nothing more is added after the pool is full.
								break;
							}
							this._uiActionIcons[actionCounter].gameObject.SetActive(true);
							// Each icon receives both the skill and the ability level it came
							// from.
							this._uiActionIcons[actionCounter].InstallInChildren(skills[j]);
							this._uiActionIcons[actionCounter].InstallInChildren(levels[i]);
							actionCounter++;
						}
					}
				}
			}
			if (actionCounter != this._uiActionIcons.Length)
			{
				for (int index = actionCounter; index < this._uiActionIcons.Length; index++)
				{
					this._uiActionIcons[index].gameObject.SetActive(false);
				}
			}
		}

		protected override void Awake()
		{
			base.Awake();
			// Nothing is spawned unless the extra-action template is set, and then _uiActionIcons
			// stays null.
			if (this._uiExtraActionListItem != null)
			{
				for (int i = 0; i < DefaultActionsCount; i++)
				{
					var actionItem = Instantiate(this._uiDefaultActionListItem);
					actionItem.SetParent(this.transform, true);
					// Copying the template's local scale makes the clone match the template's
					// size.
					actionItem.transform.localScale = this._uiDefaultActionListItem.transform.localScale;
					actionItem.gameObject.SetActive(true);
				}

				this._uiActionIcons = new Transform[ExtraActionsCount];
				for (int i = 0; i < this._uiActionIcons.Length; i++)
				{
					var actionIcon = Instantiate(this._uiExtraActionListItem);
					actionIcon.SetParent(this.transform, true);
					actionIcon.transform.localScale = this._uiExtraActionListItem.transform.localScale;
					actionIcon.gameObject.SetActive(false);
					this._uiActionIcons[i] = actionIcon;
				}
			}
		}

		[SerializeField]
		private Transform _uiDefaultActionListItem;
		[SerializeField]
		private Transform _uiExtraActionListItem;
		private Transform[] _uiActionIcons;
	}
}

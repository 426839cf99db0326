/*
 * Tints a graphic with the color of the action type tied to the skill's group, and makes it fully
 * transparent when no skill is set.
 */
namespace Selrolor.Zombicide.UI
{
	using Selrolor.Zombicide.Backend.Catalogs;
	using Selrolor.Zombicide.Backend.Types;
	using Selrolor.Zombicide.Constants;
	using Selrolor.Zombicide.UI.Constants;
	using UnityEngine;

	public class UICharacterActionColor : UIGraphicView<ISkill>
	{
		public override void Refresh()
		{
			base.Refresh();

			if (null != this.UIGraphic)
			{
				if (this.Data != null)
				{
					// The group id maps to a skill, the skill to an action type, and the action
					// type to a color.
					ConstantsSkills.Skill skill = ConstantsSkills.GetSkillById(this.Data.Group);
					ActionType actionType = ConstantsActions.GetActionTypeBySkill(skill);
					Color color = UIActionsConstants.GetActionColor(actionType);
					this.UIGraphic.color = color;
				}
				else
				{
					this.UIGraphic.color = Color.clear;
				}
			}
		}
	}
}

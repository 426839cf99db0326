/*
 * Formats the text with a goal string built from the mission's length and goal type, skipping the
 * update when the text or mission info is missing.
 */
using Selrolor.Zombicide.UI.Constants;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionGoalType : UITextView<IBackendMissionStaticInfo>
	{
		public override void Refresh()
		{
			if (null != UIText)
			{
				if (Data == null)
				{
					return;
				}
				UIText.Format(UIMissionsConstants.GoalText(Data.Length, Data.GoalType));
			}
		}
	}
}

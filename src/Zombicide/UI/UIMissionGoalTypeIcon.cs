/*
 * Builds the image path by appending the goal type's name to Graphics/GoalTypes/, or returns an
 * empty path without mission info.
 */
using Selrolor.Zombicide.UI.Missions;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI
{
	public class UIMissionGoalTypeIcon : UIResourcesImageView<IBackendMissionStaticInfo>
	{
		protected override string GetImagePath()
		{
			if (Data == null)
			{
				return string.Empty;
			}
			return "Graphics/GoalTypes/" + Data.GoalType.ToString();
		}
	}
}

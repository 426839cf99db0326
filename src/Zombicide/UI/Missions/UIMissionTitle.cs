/*
 * Shows the mission title, or an empty string when no mission info is installed.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionTitle : UITextView<IBackendMissionStaticInfo>
	{
		public override void Refresh()
		{
			if (null != UIText)
			{
				UIText.Format(Data != null ? Data.Title : string.Empty);
			}
		}
	}
}

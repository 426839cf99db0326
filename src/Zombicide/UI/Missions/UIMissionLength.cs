/*
 * Shows the mission length as text produced by the constants helper, leaving the text as it is
 * when no mission info is installed.
 */
using Selrolor.Zombicide.UI.Constants;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionLength : UITextView<IBackendMissionStaticInfo>
	{
		public override void Refresh()
		{
			if (null != UIText)
			{
				if (Data == null)
				{
					return;
				}
				UIText.Format(UIMissionsConstants.LengthText(Data.Length));
			}
		}
	}
}

/*
 * Wraps a single info string as a popup's bound data.
 */
namespace Selrolor.Zombicide.UI.WarningPopup
{
    public struct UIInfoData
    {
        public string Info;
		
		public UIInfoData(string info)
		{
			Info = info;
		}
	}
}

using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI {
	public class UITradingCheckPopup : MonoBehaviour {
		#region Methods

		public void ShowPopup()
		{
			var instance = UIWindowsManager.Instance;
			if(instance != null)
			{
				instance.Open(UIWindowID.traiding_check);
			}
		}
		#endregion Methods
	}
}

/*
 * Shows the application version in a Text. It uses the assigned Text, or falls back to one on the
 * same GameObject, and logs a warning when neither exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Technical {
	public class UIApplicationVersion : MonoBehaviour {
		#region Fields 

		[SerializeField]
		private Text uiText;

		#endregion Fields 

		#region Methods 

		private void Start()
		{
			if(uiText == null)
			{
				uiText = GetComponent<Text>();
			}
			if(uiText == null)
			{
				Debug.LogWarning(Warning.GetMissingReferenceMsg("text"), this);
			}
			if(uiText != null)
			{
				uiText.Format(Application.version);
			}
		}
		#endregion Methods 
	}
}

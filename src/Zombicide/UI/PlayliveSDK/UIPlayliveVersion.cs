/*
 * On start, shows the registry's API version in a Text component. It falls back to a Text on the
 * same object and logs a warning when none is found.
 */
using Selrolor.Playlive.Services;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.PlayliveSDK
{
	public class UIPlayliveVersion : MonoBehaviour
	{
		[SerializeField]
		private Text uiText;
		
		private void Start()
		{
			if (uiText == null)
			{
				uiText = GetComponent<Text>();
			}

			if (uiText == null)
			{
				Debug.LogWarning(Warning.GetMissingReferenceMsg("text"), this);
			}

			if (uiText != null)
			{
				uiText.Format(Registry.VersionAPI);
			}
		}
	}
}

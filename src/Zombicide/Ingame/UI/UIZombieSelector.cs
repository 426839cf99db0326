/*
 * Panel that shows how many hits remain; Show sets the count and flag, while Hide only hides and
 * leaves HitsLeft as it was.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UIZombieSelector : MonoBehaviour
	{
		[SerializeField] private GameObject _panel;
		[SerializeField] private Text _hitsLeftText;

		public int HitsLeft { get; private set; }

		public bool IsShown { get; private set; }

		public void Show(int hitsLeft)
		{
			HitsLeft = hitsLeft;
			IsShown = true;
			if (_panel != null) _panel.SetActive(true);
			if (_hitsLeftText != null) _hitsLeftText.text = hitsLeft.ToString();
		}

		public void Hide()
		{
			IsShown = false;
			if (_panel != null) _panel.SetActive(false);
		}
	}
}

/*
 * Maps each action type to an icon, a button sprite and a color set in the inspector, with default
 * sprites and white as fallbacks. The static accessor searches the scene on first use when Awake
 * has not registered an instance yet.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class ActionsIconsHolder : MonoBehaviour
	{
		[Serializable]
		public class ActionIcons
		{
			public ActionType actionType;
			public Sprite icon;
			public Sprite button;
			public Color color = Color.white;
		}

		private static ActionsIconsHolder _instance;

		[SerializeField] private ActionIcons[] _actions = new ActionIcons[0];
		[SerializeField] private Sprite _defaultIcon;
		[SerializeField] private Sprite _defaultButton;

		public static ActionsIconsHolder Instance
		{
			get
			{
				if (_instance == null)
				{
					// The search runs only while nothing is cached, and the result stays null when
					// no instance is found.
					_instance = FindObjectOfType<ActionsIconsHolder>();
				}
				return _instance;
			}
		}

		private void Awake()
		{
			// A second instance never replaces the one already registered.
			if (_instance == null)
			{
				_instance = this;
			}
		}

		private void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
			}
		}

		public Sprite GetActionIcon(ActionType actionType)
		{
			var icons = Find(actionType);
			return icons != null && icons.icon != null ? icons.icon : _defaultIcon;
		}

		public Sprite GetActionButton(ActionType actionType)
		{
			var icons = Find(actionType);
			return icons != null && icons.button != null ? icons.button : _defaultButton;
		}

		public Color GetActionColor(ActionType actionType)
		{
			var icons = Find(actionType);
			return icons != null ? icons.color : Color.white;
		}

		private ActionIcons Find(ActionType actionType)
		{
			if (_actions == null)
			{
				return null;
			}
			foreach (var icons in _actions)
			{
				// When a type is listed twice, the first entry wins.
				if (icons != null && icons.actionType == actionType)
				{
					return icons;
				}
			}
			return null;
		}
	}
}

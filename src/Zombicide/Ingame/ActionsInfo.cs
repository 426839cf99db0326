/*
 * Holds the actions a character may take in one board zone. ActionsInfoSetuper fills it, and
 * callers read it back by action type, along with whether each of the character's two weapons
 * reaches the zone.
 */
using Selrolor.Zombicide.Ingame.BoardElements;
using Selrolor.Zombicide.Ingame.BoardParts;
using Selrolor.Zombicide.Ingame.BoardTokens;
using System.Collections.Generic;
using System.Linq;
using UDebug = UnityEngine.Debug;

namespace Selrolor.Zombicide.Ingame
{
	public class ActionsInfo
	{
		public struct ActionInfo
		{
			public ActionType ActionType;
			public ActionType[] ActionPoints;
			public bool HideActionCost;
			public BoardPart RealatedElement;
			public ActionWeaponsInfo WeaponsInfo;
		}

		public struct ActionWeaponsInfo
		{
			public bool FirstWeaponPossible;
			public bool SecondWeaponPossible;
			public bool DualActive;
			public bool ChoisePossible;
		}

		private readonly List<ActionInfo> actionsInfos = new List<ActionInfo>();

		public ActionsInfo()
		{
		}

		public bool FirstWeaponInRange { get; set; }
		public bool SecondWeaponInRange { get; set; }

		public void AddActionInfo(ActionInfo actionInfo)
		{
			actionsInfos.Add(actionInfo);
		}

		/// <summary>
		/// Resets both range flags as well as the list, so a zone starts each setup with nothing
		/// offered.
		/// </summary>
		public void ClearInfo()
		{
			FirstWeaponInRange = false;
			SecondWeaponInRange = false;
			actionsInfos.Clear();
		}
		
		/// <summary>
		/// Returns the stored list itself, so any change a caller makes shows up here.
		/// </summary>
		public List<ActionInfo> GetALlActionInfos()
		{
			return actionsInfos;
		}

		public List<ActionInfo> GetActionInfos(ActionType actionType)
		{
			return actionsInfos.Where(x => x.ActionType == actionType).ToList();
		}

		public bool ActionPossible(ActionType actionType)
		{
			return actionsInfos.Count(x => x.ActionType == actionType) > 0;
		}

		public bool IsActionInThisZone()
		{
			return actionsInfos.Count > 0;
		}
	}
}

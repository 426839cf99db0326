/*
 * Decides whether the team can start the installed mission. It checks that the team has enough
 * members and that every member passes the per-member checks. While a mission is installed, each
 * backend character and its level are registered as senders.
 */
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Missions;
using UnityEngine;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.UI.Team {
	public class UITeamReadyToStartAvailability : UIAvailability<IBackendMission> {
		#region Methods

		protected override bool GetAvailability()
		{
			var instance = Singleton<BackendManager>.Instance;
			if(null == instance || Data == null)
			{
				return false;
			}
			var mission = Data;
			var team = instance.Data.Team;

			// At least one member is always required, even when the mission asks for zero. For
			// example, 4 required with 3 members gives membersDiff 1, which blocks the start.
			var teamRequiredCount = Mathf.Max(mission.StaticInfo.CharactersCount, 1);
			var teamCurrentCount = team.Members.Count;
			var membersDiff = (teamRequiredCount - teamCurrentCount);
			if(membersDiff > 0)
			{
				return false;
			}

			// A member blocks the start when its buy state is Available, when its level is not
			// ICharacterLevelUpdatable, when a level update is Pending, Delivered or Done, or when
			// neither hand holds a weapon.
			foreach(var member in team.Members)
			{
				var buyableMember = member as IBuyable;
				if(buyableMember != null)
				{
					if(buyableMember.GetBuyState().Status == TradeStatus.Available)
					{
						return false;
					}
				}
				var member_level = member.Level as ICharacterLevelUpdatable;
				if(member_level == null)
				{
					return false;
				}
				var status = member_level.GetUpdateState().Status;
				if(status == TradeStatus.Pending || status == TradeStatus.Delivered || status == TradeStatus.Done)
				{
					return false;
				}
				var hasWeapons = member.Hands.LeftHandWeapon != null || member.Hands.RightHandWeapon != null;
				if(!hasWeapons)
				{
					return false;
				}
			}


			return true;
		}
		protected override void OnInstall(IBackendMission value)
		{
			base.OnInstall(value);
			AddAllSenders();
		}
		protected override void OnUninstall(IBackendMission value)
		{
			base.OnUninstall(value);
			RemoveAllSenders();
		}
		private void AddAllSenders()
		{
			var instance = BackendManager.Instance;
			if(null == instance || instance.Data == null)
			{
				return;
			}
			// Every backend character is registered here, not only team members, so a change to
			// any character or level can re-evaluate availability.
			for(var i = instance.Data.Characters.Values.Count - 1; i >= 0; --i)
			{
				AddSender(instance.Data.Characters.Values[i]);
				AddSender(instance.Data.Characters.Values[i].Level);
			}
		}
		#endregion Methods
	}
}

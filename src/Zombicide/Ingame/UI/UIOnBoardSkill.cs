/*
 * Refreshes an on-board skill icon by forwarding Refresh to its status and lock views, skipping
 * either one left unassigned in the inspector.
 */
using UnityEngine;

using DG.Tweening;

using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using UnityEngine.UI;
using Selrolor.Zombicide.UI.Characters.Abilities;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UIOnBoardSkill : MonoBehaviour
	{
		[SerializeField] UIOnBoardSkillIconStatus _skillIconStatus;
		[SerializeField] UIOnBoardSkillLock _skillLock;

		public void Refresh()
		{
			if (_skillIconStatus != null)
				_skillIconStatus.Refresh ();
			if (_skillLock != null)
				_skillLock.Refresh ();
		}
	}
}

/*
 * Fills the team selection UI with the playable backend characters, strongest first by fire power
 * with skills. The list goes to the children of _context, or of this GameObject when no context is
 * set. Dispose clears the collection from this component's children.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.UI {
	/// <summary>
	/// This Installer responsible for fill Team Selection UI with the playable characters,
	/// sorted by fire power.
	/// </summary>
	public class UITeamSelectionInstaller : UIRefreshable {
		[SerializeField]
		private GameObject _context;
		#region Public

		/// <inheritdoc/>
		public override void Dispose() {
			UIContainer<ICollection<ICharacter>>.InstallInChildren(this, null);
		}
		/// <inheritdoc/>
		public override void Refresh() {
			base.Refresh();
			var instance = Singleton<BackendManager>.Instance;
			if(instance == null)
			{
				Debug.LogWarning(Warning.GetMissingReferenceMsg(null), this);
				return;
			}
			// Only IBackendCharacter entries with IsPlayable pass. ToList makes a fixed snapshot,
			// so the order stays as it was at Refresh until the next Refresh.
			var data = instance.Data.Characters.OfType<IBackendCharacter>()
				.Where(character => character.StaticInfo.IsPlayable).OrderByDescending(FirePowerHelper.CharacterWithSkillsFirePower)
				.OfType<ICharacter>().ToList();

			UIContainer<ICollection<ICharacter>>.InstallInChildren((_context != null ? _context : gameObject), data);
		}
		#endregion
	}
}

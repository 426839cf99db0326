/*
 * Builds the character list for the tales popup. It takes character-group chapters, keeps those
 * with a related character, and groups them so each character gets one item holding all of its
 * chapters, sorted by the item's Order. Dispose clears the installed list by installing null.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.UI.Tales {
	public sealed class UITalesCharacterListPopupInstaller : UIInstallerByBackend {
		#region Methods

		public override void Dispose()
		{
			UIContainer<IEnumerable<UITalesCharacterListItemData>>.InstallInChildren(this, null);
		}
		public override void Refresh()
		{
			// The query is deferred, so it runs only when the installed consumers enumerate it.
			// The Where clause reads as (RelatedCharacter == null) == false, which keeps chapters
			// that have a character.
			var data = Db.Chapters.GetChaptersOfType(ConstantsChapters.Group.character)
				.Where(chapters => chapters.StaticInfo.RelatedCharacter == null == false)
				.GroupBy(chapters => chapters.StaticInfo.RelatedCharacter)
				.Select(grouping => new UITalesCharacterListItemData(grouping.Key, grouping))
				.OrderBy(item => item.Order);

			UIContainer<IEnumerable<UITalesCharacterListItemData>>.InstallInChildren(this, data);
		}
		#endregion Methods
	}
}

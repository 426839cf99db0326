/*
 * Opens the tales mission list window for the clicked character item. It installs that character,
 * plus the item's chapters reduced to one per chapter number, into the window.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Tales {
	public sealed class UITalesOpenMissionListAction : UIAction<UITalesCharacterListItemData> {
		#region Methods

		protected override void Execution()
		{
			if(Data == null)
			{
				return;
			}
			var instance = UIWindowsManager.Instance;
			if(instance != null)
			{
				var popup = instance.Open(UIWindowID.tales_mission_list);
				var character = Data.Character;
				// GroupBy keeps the order in which each number first appears. FirstOrDefault on a
				// non-empty group picks the earliest chapter with that number, so two chapters
				// numbered 3 become one.
				var chapters = Data.Chapters.GroupBy(chapter => chapter.StaticInfo.Number).Select(group => group.FirstOrDefault());

				UIContainer<ICharacter>.InstallInChildren(popup, character);
				UIContainer<IEnumerable<IBackendChapter>>.InstallInChildren(popup, chapters);
			}
		}
		#endregion Methods
	}
}

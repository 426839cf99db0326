/*
 * Controls the list of characters offered for team selection. It tracks each spawned element view
 * so the list can be reordered by fire power and filtered by class. Clicking an element passes
 * that element's character to the linked replace action as the new member and runs it.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.DataSets;
using Selrolor.Zombicide.UI.Lists;
using Selrolor.Zombicide.UI.Team;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Team {
	public sealed class UITeamSelectionListController : UIDataSetController<ICharacter> {
		#region Fields

		[SerializeField]
		private UITeamReplaceCharacterAction _replaceCharactersAction;

		/// <summary>
		/// Mirrors the live element views: views are added on instantiate and removed on destroy.
		/// </summary>
		private List<IUIDataSetElementView> _elements = new List<IUIDataSetElementView>();

		#endregion Fields

		#region Methods

		public override void OnElementInstantiate(IUIDataSetElementView view)
		{
			base.OnElementInstantiate(view);
			_elements.Add(view);
		}
		public override void OnElementDestroy(IUIDataSetElementView view)
		{
			_elements.Remove(view);
			base.OnElementDestroy(view);
		}
		public override void OnElementAction(IUIDataSetElementAction action)
		{
			base.OnElementAction(action);
			var instance = Singleton<BackendManager>.Instance;
			if(null == instance || null == _replaceCharactersAction)
			{
				return;
			}
			// The action is read as a UIListItemSelectAction to reach the clicked view's instance.
			// If the view has no _UICharacter, the target becomes null.
			var characterInstance = (action as UIListItemSelectAction).Data.Instance.GetComponent<_UICharacter>();
			_replaceCharactersAction.ToCharacter = characterInstance != null ? characterInstance.Character : default(ICharacter);
			_replaceCharactersAction.Execute();
		}
		public void SortElements()
		{
			// Each element moves to the end in descending fire-power order, so the strongest ends
			// up first. For example, powers 5, 9 and 7 end as 9, 7, 5.
			var sorted = _elements.OrderByDescending(item => FirePowerHelper.CharacterWithSkillsFirePower(item.Data as ICharacter));
			foreach(var element in sorted)
			{
				element.Instance.SetAsLastSibling();
			}
		}
		public void ShowAllCharacters()
		{
			SortElements();
			foreach(var element in _elements)
			{
				element.Instance.gameObject.SetActive(true);
			}
		}
		public void ShowFiltredByClass(string classId)
		{
			SortElements();
			foreach(var element in _elements)
			{
				// Only elements whose class Id equals classId stay active. All others are hidden,
				// not removed.
				element.Instance.gameObject.SetActive((element.Data as ICharacter).StaticInfo.Class.Id == classId);
			}
		}
		#endregion Methods
	}
}

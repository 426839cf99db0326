/*
 * Shows the current team as a list and tracks which member is selected. Clicking a member installs
 * that character into the _teamSelection panel; clicking the same member again deselects it. After
 * each change, every element receives UITeamSelectionData with IsSelected set for the selected
 * member only.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.DataSets;
using Selrolor.Zombicide.UI.Effects;
using Selrolor.Zombicide.UI.Lists;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Team {
	public sealed class UITeamViewListController : UIDataSetController<ICharacter> {
		#region Fields

		[SerializeField]
		private Transform _teamSelection;
		[SerializeField]
		private UnityEvent OnNewElementSelected;
		[SerializeField]
		private UnityEvent OnCurrentElementSelected;

		private List<IUIDataSetElementView> _elements = new List<IUIDataSetElementView>();
		
		#endregion Fields

		#region Methods

		public override void OnElementInstantiate(IUIDataSetElementView view)
		{
			base.OnElementInstantiate(view);
			_elements.Add(view);
			// Selection is refreshed once the last element of the data set has been created. With
			// 4 members, this happens at the fourth instantiation.
			if(_elements.Count == Data.Count())
			{
				RefreshSelection();
			}
		}
		public override void OnElementDestroy(IUIDataSetElementView view)
		{
			_elements.Remove(view);
			base.OnElementDestroy(view);
		}
		public override void OnElementAction(IUIDataSetElementAction action)
		{
			base.OnElementAction(action);
			if(null == _teamSelection)
			{
				return;
			}
			var characterInstance = (action as UIListItemSelectAction).Data.Instance.GetComponent<_UICharacter>();

			if(null == characterInstance)
			{
				return;
			}

			// A second click on the selected member fires OnCurrentElementSelected and clears the
			// selection, so the click toggles. A click on a different member installs it and makes
			// it current.
			if(characterInstance == _currentlySelected)
			{
				OnCurrentElementSelected.Invoke();
				_currentlySelected = null;
			}
			else
			{
				// characterInstance is known to be non-null here, so the conditional always
				// installs its Character.
				UIContainer<ICharacter>.InstallInChildren(_teamSelection, characterInstance != null ? characterInstance.Character : default(ICharacter));
				OnNewElementSelected.Invoke();
				_currentlySelected = characterInstance;
			}
			RefreshSelection();
		}

		public override void Dispose()
		{
			// Selection and tracked views are cleared before the base dispose, so no stale view or
			// character stays selected afterwards.
			_currentlySelected = null;
			_elements.Clear();
			base.Dispose();
		}

		#endregion Methods
		#region Fields

		private _UICharacter _currentlySelected;

		#endregion Fields

		#region Declarations

		private void RefreshSelection()
		{
			foreach(var element in _elements)
			{
				// An element is marked selected only when its data is the selected character. With
				// no selection, every element gets IsSelected false.
				if(_currentlySelected != null && element.Data == _currentlySelected.Character)
				{
					UIContainer<UITeamSelectionData>.InstallInChildren(element.Instance, new UITeamSelectionData() { IsSelected = true});
				}
				else
				{
					UIContainer<UITeamSelectionData>.InstallInChildren(element.Instance, new UITeamSelectionData() { IsSelected = false});
				}
			}
		}
		#endregion Declarations
	}
}

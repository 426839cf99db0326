/*
 * Runs a search on the zone's search token. It plays the search animation, discards the action,
 * waits three seconds and ends the action. It then looks up what the search id yielded, shows it
 * in a results window and reports the found weapon to the progress manager.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using System.Collections;
using UnityEngine;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public class SearchAction : IBoardGameAction
	{
		private const float SEARCH_RESULTS_DELAY = 3f;

		private readonly PlayerTurnActions _actionManager;
		private BoardZone _playerZone;
		private string _searchId;

		public SearchAction(PlayerTurnActions actionManager)
		{
			_actionManager = actionManager;
		}

		public void PerformeAction(OnBoardAction onBoardAction)
		{
			_playerZone = onBoardAction.AssignedElement as BoardZone;
			BoardSearchToken boardSearch = _playerZone.GetSearch();
			boardSearch.Search();
			// The id is kept because the result is read only after the delay.
			_searchId = boardSearch.SearchId;
			_actionManager.AnimationController.LookAt(boardSearch.Positon);
			_actionManager.AnimationController.PlaySearchAnimation();
			_actionManager.CorutinesHandler.StartCoroutine(DelaySearch());
		}

		private IEnumerator DelaySearch()
		{
			_actionManager.DiscardAction(ActionType.Search);
			_actionManager.DisplayActionDiscard(_playerZone.transform, ActionType.Search);
			yield return new WaitForSeconds(SEARCH_RESULTS_DELAY);
			// The action is finished before the result is looked up and shown.
			_actionManager.ActionFinished(0);

			string foundWeaponLabel = BackendManager.Instance.Data.SearchResults.GetSearchResultForId(_searchId).ToString();
            ShowSearchResult(foundWeaponLabel);
            BoardGameController.Instance.ProgressManager.OnWeaponFound(foundWeaponLabel, _searchId);
		}

        private void ShowSearchResult(string foundWeaponLabel)
        {
            var windowsManager = UIWindowsManager.Instance;

            // Without a window manager nothing is shown, but the found weapon is still reported to
            // the progress manager.
            if (windowsManager != null)
            {
                var window = windowsManager.Open(UIWindowID.mission_search_results);
                var weapon = BackendManager.Instance.Data.Weapons.GetTemporaryWeapon(foundWeaponLabel);
                UIContainer<Backend.Types.IWeapon>.InstallInChildren(window, weapon);
            }
        }
	}
}

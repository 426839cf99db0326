/*
 * Drives the end-turn button and its confirmation window. ShowConfirmation, allowed only during
 * the player's turn and not while an action is being performed, lifts the button to the top of the
 * UIManager root and shows the window and an overlay; HideConfirmation moves the button back under
 * the character UI and hides both; ConfirmEndTurn ends the player turn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
[RequireComponent(typeof(UIElementMoveShowHideEffect))]
public class UIEndTurnController : MonoBehaviour {
    [SerializeField] UIElementMoveShowHideEffect confirmWindowShowHideEffect;
	[SerializeField] GameObject screenOverlay;
	[SerializeField] Image endTurnImage;

	RectTransform rectTransform;
	UIElementMoveShowHideEffect showHideEffect;
	BoardGameController boardController;
	
	private void Awake() {
		rectTransform = GetComponent<RectTransform>();
		showHideEffect = GetComponent<UIElementMoveShowHideEffect>();
		boardController = BoardGameController.Instance;
	}

    public void HideConfirmation()
    {
        transform.SetParent(UIManager.Instance.CharacterUI.transform);
        rectTransform.SetAsLastSibling();
        endTurnImage.raycastTarget = true;
        confirmWindowShowHideEffect.Hide();
		screenOverlay.SetActive(false);
    }

    public void ShowConfirmation()
    {
		if (boardController.GameTurn != GameTurn.PlayerTurn) {
			return;
		}
		if (boardController.BoardPlayerTurn.TurnState == PlayerTurnState.PerformingAction) {
			return;
		}
        transform.SetParent(UIManager.Instance.transform);
        rectTransform.SetAsLastSibling();
        // Raycasts on the button image stay off while confirming, until HideConfirmation turns
        // them back on.
        endTurnImage.raycastTarget = false;
        confirmWindowShowHideEffect.gameObject.SetActive(true);
        confirmWindowShowHideEffect.Show();
		screenOverlay.SetActive(true);
	}

    public void ConfirmEndTurn()
    {
        boardController.BoardPlayerTurn.EndTurn();
    }
}
}

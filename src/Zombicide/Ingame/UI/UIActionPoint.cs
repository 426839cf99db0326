/*
 * Shows one action point as an icon with "used" and "locked" overlays. While locked, the lock icon
 * is tinted by the point's unlock level. The info button and ability-level container appear only
 * when the point has a board skill. Refresh also activates the object, undoing the hiding done by
 * UICharacterIngameActionsList.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIActionPoint : MonoBehaviour
    {
        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Image _lockIcon;

        [SerializeField]
        private GameObject _locked;

        [SerializeField]
        private GameObject _used;

        [SerializeField]
        private GameObject _infoButton;

        public void Refresh(IActionPoint actionPoint)
        {
            gameObject.SetActive(true);
            _icon.sprite = ActionsIconsHolder.Instance.GetActionIcon(actionPoint.ActionType);
            // The used overlay is set independently of the lock, so both can show together.
            _used.SetActive(actionPoint.WasUsed);

            if (actionPoint.IsLocked)
            {
                _locked.SetActive(true);
                // The tint is only updated while locked; otherwise the hidden lock keeps its last
                // colour.
                _lockIcon.color = GeneralHelpers.GetUIColorByDanger(actionPoint.UnlockLevel);
            } else
            {
                _locked.SetActive(false);
            }

            if (actionPoint.BoardSkill != null)
            {
                _infoButton.SetActive(true);
                UIContainer<IAbilityLevel>.InstallInChildren(transform, actionPoint.BoardSkill.AbilityLevel);
            }
            else
            {
                _infoButton.SetActive(false);
            }
        }
    }
}

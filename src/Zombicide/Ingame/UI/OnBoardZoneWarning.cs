/*
 * Explains in the warning bar why the zone of the given OnBoardZone can't be acted on.
 * CheckForCombat runs first and CheckForMove only if it found nothing. Each returns an empty id
 * unless the turn is in its own mode, so at most one check can yield a text. A non-empty id is
 * localized and installed into the warning_bar window after opening it. Nothing is shown when
 * there is no id, no window manager, or no such window.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.WarningPopup;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class OnBoardZoneWarning
    {
        /// <summary>
        /// Localization keys passed to LocalizationManager.Localize; an empty string throughout
        /// means no warning.
        /// </summary>
        private const string PATH_BLOCKED_TEXT_ID = "lo_ig_board_info_zone_path_locked";
        private const string NOT_ENOUGH_POINTS_TEXT_ID = "lo_ig_board_info_zone_not_enough_points";
        private const string NOONE_TO_ATTACK_TEXT_ID = "lo_ig_board_info_attack_noone_to_attack";
        private OnBoardZone _parent;
        
        public OnBoardZoneWarning(OnBoardZone parent)
        {
            _parent = parent;
        }
        
        public void CheckWarning()
        {
            string textId = string.Empty;
            // textId starts empty, so the combat check always runs; the chain lets each later
            // check run only while no text has been found.
            if (string.IsNullOrEmpty(textId))
            {
                textId = CheckForCombat();
            }
            
            if (string.IsNullOrEmpty(textId))
            {
                textId = CheckForMove();
            }

            if (string.IsNullOrEmpty(textId))
            {
                return;
            }

            // A missing UIWindowsManager is treated like a missing window: the warning is dropped.
            UIWindowComponent warningBar = null != UIWindowsManager.Instance
                ? UIWindowsManager.Instance.GetWindow(UIWindowID.warning_bar)
                : null;
            
            if (null == warningBar)
            {
                return;
            }
            
            warningBar.Open();
            
            UIContainer<UIWarningData>.InstallInChildren
            (
                warningBar, 
                new UIWarningData
                (
                    LocalizationManager.Localize(textId)
                )
            );
        }

        /// <summary>
        /// Returns no warning outside combat mode, without a character or weapon, or when the zone
        /// is out of the current weapon's range. For a zone in range, it warns that there is no one
        /// to attack when the zone has no combat action, or when the first combat action doesn't
        /// allow the current weapon.
        /// </summary>
        private string CheckForCombat()
        {
            if (BoardGameController.Instance.BoardPlayerTurn.TurnState != PlayerTurnState.CombatMode)
            {
                return string.Empty;
            }
            
            BoardCharacter boardCharacter = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            var weapon = BoardGameController.Instance.BoardPlayerTurn.CurrentWeapon;

            if (null == boardCharacter || null == weapon)
            {
                return string.Empty;
            }
            
            // Uses the same rule as the zone highlight: the left-hand weapon is the first weapon.
            bool isFirstWeapon = boardCharacter.Hands.LeftHandWeapon as IBoardWeapon == BoardGameController.Instance.BoardPlayerTurn.CurrentWeapon;
            List<ActionsInfo.ActionInfo> actionsList = _parent.Zone.zoneActionManager.actionsInfo.GetActionInfos(ActionType.Combat);

            if (isFirstWeapon && !_parent.Zone.zoneActionManager.actionsInfo.FirstWeaponInRange)
            {
                return string.Empty;
            }
            if (!isFirstWeapon && !_parent.Zone.zoneActionManager.actionsInfo.SecondWeaponInRange)
            {
                return string.Empty;
            }
            
            if (null == actionsList || actionsList.Count <= 0)
            {
                return NOONE_TO_ATTACK_TEXT_ID;
            }
                
            if (isFirstWeapon)
            {
                // Only the first combat action info is checked for the weapon flags.
                var action = actionsList[0];
                if (!action.WeaponsInfo.FirstWeaponPossible)
                {
                    return NOONE_TO_ATTACK_TEXT_ID;
                }
            }
            
            if (!isFirstWeapon)
            {
                var action = actionsList[0];
                if (!action.WeaponsInfo.SecondWeaponPossible)
                {
                    return NOONE_TO_ATTACK_TEXT_ID;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gives no warning for the character's own zone or for any zone that holds an action. An
        /// unusable reachable zone means too few points, and an unreachable one means the path is
        /// blocked, as decided by IsAccesable.
        /// </summary>
        private string CheckForMove()
        {
            if (BoardGameController.Instance.BoardPlayerTurn.TurnState != PlayerTurnState.MoveMode)
            {
                return string.Empty;
            }
            
            BoardCharacter boardCharacter = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            if (null == boardCharacter)
            {
                return string.Empty;
            }

            if (boardCharacter.GetZone() == _parent.Zone || _parent.Zone.zoneActionManager.actionsInfo.IsActionInThisZone())
            {
                return string.Empty;
            }
            
            return _parent.Zone.IsAccesable ? NOT_ENOUGH_POINTS_TEXT_ID : PATH_BLOCKED_TEXT_ID;
        }
    }
}

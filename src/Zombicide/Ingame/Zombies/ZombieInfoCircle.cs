/*
 * Shows a selection ring under one zombie. Its sprite follows the zombie type and its color marks
 * whether the zombie matters for the current mission goal. Init subscribes to mission goal changes
 * and to player-turn events: the ring fades out when an attack targeting list includes this zombie
 * and fades back in when a character action ends. OnDestroy removes the same handlers.
 */
using Selrolor.Zombicide.Ingame.Missions;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

namespace Selrolor.Zombicide.Ingame.Zombies
{
	[RequireComponent(typeof(SpriteRenderer))]
    public class ZombieInfoCircle : MonoBehaviour
    {
        /// <summary>
        /// The alpha the ring returns to after fading and keeps after a color change.
        /// </summary>
        private const float SELECTION_ALPHA = 0.7f;

        [SerializeField]
        private SpriteRenderer selectionRenderer;

        [SerializeField]
        private Sprite walkerSelection;
        [SerializeField]
        private Sprite runnerSelection;
        [SerializeField]
        private Sprite fattySelection;
        [SerializeField]
        private Sprite abominationSelection;
        [SerializeField]
        private Sprite abombAbominationSelection;

        private BoardZombie myZombie;

        private MissionManager missionManager;

        public void Init(BoardZombie zombie)
        {
            myZombie = zombie;

            // A missing controller leaves missionManager null, which turns off color updates.
            missionManager = BoardGameController.Instance != null ? BoardGameController.Instance.MissionManager : null;

            SetSelectionColor();
            SetSelectionSprite();

            if (missionManager != null)
            {
                missionManager.OnNewMissionGoal += SetSelectionColor;
            }
            
            BoardGameController.Instance.BoardPlayerTurn.ActionsEvents.OnAttackTargetingStarted += CheckHiding;
            BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd += ShowSelection;
        }

        /// <summary>
        /// Falls back to the required SpriteRenderer on this object when none is assigned in the
        /// inspector.
        /// </summary>
        private void Awake()
        {
            if (null == selectionRenderer)
            {
                selectionRenderer = GetComponent<SpriteRenderer>();
            }
        }

        private void OnDestroy()
        {
            if (missionManager != null)
            {
                missionManager.OnNewMissionGoal -= SetSelectionColor;
            }
            // This check lets teardown run when Instance is null.
            if (BoardGameController.Instance != null)
            {
                BoardGameController.Instance.BoardPlayerTurn.ActionsEvents.OnAttackTargetingStarted -= CheckHiding;
                BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd -= ShowSelection;
            }
        }

        private void SetSelectionSprite()
        {
            if (null == myZombie)
            {
                return;
            }

            // A type not listed here keeps whatever sprite the renderer already has.
            switch (myZombie.ZombieType)
            {
                case ZombieType.WALKER:
                    selectionRenderer.sprite = walkerSelection;
                    break;
                case ZombieType.RUNNER:
                    selectionRenderer.sprite = runnerSelection;
                    break;
                case ZombieType.FATTY:
                    selectionRenderer.sprite = fattySelection;
                    break;
                case ZombieType.ABOMINATION:
                    selectionRenderer.sprite = abominationSelection;
                    break;
                case ZombieType.ABOMB:
                    selectionRenderer.sprite = abombAbominationSelection;
                    break;
            }
        }

        private void SetSelectionColor()
        {
            if (null == myZombie || missionManager == null)
            {
                return;
            }

            // Without a current goal, the color is left unchanged.
            IMissionGoal currentGoal = missionManager.CurrentGoal;

            if (currentGoal == null)
            {
                return;
            }
            
            // Zombies related to the goal get the special color and others the regular one; the
            // next line then forces alpha to 0.7 whatever the constant's alpha is.
            selectionRenderer.color = GeneralHelpers.IsZombieMissionGoalRelated(currentGoal, myZombie)
                ? BoardGameZombieSelectionConstants.SPECIAL_SELECTION_COLOR
                : BoardGameZombieSelectionConstants.REGULAR_SELECTION_COLOR;

            selectionRenderer.color = new Color(selectionRenderer.color.r, selectionRenderer.color.g, selectionRenderer.color.b, SELECTION_ALPHA);
        }

        private void ShowSelection()
        {
            selectionRenderer.DOFade(SELECTION_ALPHA, 0.8f);
        }

        /// <summary>
        /// Reacts only when this zombie is among the targeted ones, fading to invisible over 0.8
        /// seconds; ShowSelection later fades it back to 0.7.
        /// </summary>
        private void CheckHiding(List<BoardZombie> zombies)
        {
            if (!zombies.Contains(myZombie))
            {
                return;
            }

            selectionRenderer.DOFade(0.0f, 0.8f);
        }
    }
}

/*
 * Pooled, pulsing target markers placed over board actors. The pool fades a marker in to the
 * selection alpha and loops its scale. Despawning kills those tweens before deactivating the
 * marker. A click plays a grow-and-fade animation and raises OnTargetClicked with the marker,
 * whose TargetActor gives the actor.
 */
namespace Selrolor.Zombicide.Ingame
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;
    using System;
    using BoardActors;

    [RequireComponent(typeof(Button))]
    public class OnBoardAttackTarget : MonoBehaviour
    {
        public class Pool : MemoryPool<BoardActor, OnBoardAttackTarget>
        {
            protected override void OnCreated(OnBoardAttackTarget item)
            {
                item.gameObject.SetActive(false);
            }

            protected override void Reinitialize(BoardActor actor, OnBoardAttackTarget item)
            {
                item.gameObject.SetActive(true);
                item.TargetActor = actor;
                item.transform.position = new Vector3(actor.Positon.x, actor.Positon.y, -5f);
                item.targetView.transform.localScale = new Vector3(1.5f, 1.5f, 1f);

                item.targetView.color = BoardGameZombieSelectionConstants.REGULAR_SELECTION_COLOR;
                // Keeps the same colour with alpha 0, so the following fade runs from invisible to
                // SELECTION_ALPHA over half a second.
                item.targetView.color = new Color(item.targetView.color.r, item.targetView.color.g, item.targetView.color.b, 0f);
                item.targetView.DOFade(SELECTION_ALPHA, 0.5f);

                // Pulses forever between scale 1.5 and 2.2. The infinite loop stops only through
                // DOKill, on despawn or on click.
                item.targetView.transform.DOScale(2.2f, 1.0f).SetLoops(-1, LoopType.Yoyo);
            }

            protected override void OnDespawned(OnBoardAttackTarget item)
            {
                item.targetView.DOKill();
                item.targetView.transform.DOKill();
                item.gameObject.SetActive(false);
            }
        }

        public event Action<OnBoardAttackTarget> OnTargetClicked;

        private const float SELECTION_ALPHA = 0.7f;
        public const float CLICKED_ANIMATION_DURATION = 0.5f;

        [SerializeField]
        private SpriteRenderer targetView;

        public BoardActor TargetActor { get; private set; }
        
        /// <summary>
        /// Switches to the special colour at full selection alpha, replacing the regular colour set
        /// on spawn.
        /// </summary>
        public void SetGoalReleated()
        {
            targetView.color = BoardGameZombieSelectionConstants.SPECIAL_SELECTION_COLOR;
            targetView.color = new Color(targetView.color.r, targetView.color.g, targetView.color.b, SELECTION_ALPHA);
        }

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(Clicked);
        }
        
        private void Clicked()
        {
            // Kills the pulse and any running fade first, so they do not fight the click animation
            // toward scale 4 and alpha 0.
            targetView.DOKill();
            targetView.transform.DOKill();
            targetView.transform.DOScale(4f, CLICKED_ANIMATION_DURATION);
            targetView.DOFade(0, CLICKED_ANIMATION_DURATION);

            OnTargetClicked?.Invoke(this);
        }
    }
}

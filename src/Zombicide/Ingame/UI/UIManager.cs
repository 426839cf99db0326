/*
 * Entry point to the in-game UI for the whole scene: it keeps a static Instance and hands out the
 * camera, the hide manager and the UI layers. Init prepares the character panel and subscribes to
 * BoardGameController turn events, so BoardGameController.Instance must exist when it runs. The
 * turn handlers then toggle panels. The character UI is shown for player turns and hidden for
 * zombie turns, and the spawn UI is shown only during the spawn turn.
 */
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIManager : MonoBehaviour
    {
        public static UIManager Instance;

        [SerializeField]
        private Camera _uiCamera;

        [SerializeField]
        private UIHideManager _uiHideManager;

        [SerializeField]
        private GeneralBackUI _generalBackUI;

        [SerializeField]
        private CharacterUI _characterUI;

        [SerializeField]
        private ZombieSpawnUI _zombieSpawnUi;

        [SerializeField]
        private ActionHelpersUI _actionHelpersUI;

        [SerializeField]
        private GeneralFrontUI _generalFrontUI;

        private UIMissionRewardOpenTransactionInstaller _uiRewardScreen;

        public Camera UICamera
        {
            get { return _uiCamera; }
        }

        public UIHideManager UIHideManager
        {
            get { return _uiHideManager; }
        }

        public GeneralBackUI GeneralBackUI
        {
            get { return _generalBackUI; }
        }

        public CharacterUI CharacterUI
        {
            get { return _characterUI; }
        }

        public ZombieSpawnUI ZombieSpawnUi
        {
            get { return _zombieSpawnUi; }
        }

        public ActionHelpersUI ActionHelpersUI
        {
            get { return _actionHelpersUI; }
        }

        public GeneralFrontUI GeneralFrontUI
        {
            get { return _generalFrontUI; }
        }

        private void Awake()
        {
            // The first UIManager becomes Instance. Any later one destroys its own GameObject and
            // leaves the first in place.
            if (null == Instance)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public void Init()
        {
            CharacterUI.Init();

            var game = BoardGameController.Instance;
            game.OnPlayerTurnStart += PlayerTurn;
            game.OnZombieTurnStart += ZombieActivation;
            game.OnSpawnTurnStart += ZombieSpawnStart;
		    game.OnSpawnTurnEnd += ZombieSpawnEnd;
        }

        private void PlayerTurn()
        {
            _characterUI.gameObject.SetActive(true);
            _generalFrontUI.PhaseIndicator.ShowPlayerTurn();
        }

        private void ZombieActivation()
        {
            _generalFrontUI.PhaseIndicator.ShowZombiesTurn();
            _characterUI.gameObject.SetActive(false);
        }

        private void ZombieSpawnStart()
        {
            // The spawn phase banner appears only when spawners exist, but the spawn UI is
            // activated either way.
            if (BoardGameController.Instance.BoardSpawnTurn.HasAnySpawners)
            {
                _generalFrontUI.PhaseIndicator.ShowZombiesSpawn();
            }

            _zombieSpawnUi.gameObject.SetActive(true);
        }

        private void ZombieSpawnEnd()
        {
            _zombieSpawnUi.gameObject.SetActive(false);
        }
    }
}

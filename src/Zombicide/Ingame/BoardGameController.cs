/*
 * Runs the board-game loop as a scene singleton. Init builds the turn, feature and UI managers
 * from the board data, save and mission. StartGame then either sends a session already saved as
 * finished straight to game over, or saves and opens the first player turn. EndTurn cycles through
 * player, zombie and spawn turns and autosaves after each full round. GameOver, reached when all
 * characters die, when a mission goal is met or when the player flees, runs once: it waits until
 * each registered worker is idle, saves, and shows the result screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Tutorial;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Tutorial;
using Selrolor.Zombicide.Backend.Missions;
using UnityEngine;
using MissionStatus = Selrolor.Zombicide.Ingame.Missions.MissionStatus;

namespace Selrolor.Zombicide.Ingame
{
    [ScriptExecutionOrder(-999)]
    public class BoardGameController : MonoBehaviour, IBoardWorker
    {
        #region Variables

        /// <summary>
        /// Set by the first Awake; any later copy destroys its own GameObject and leaves Instance
        /// unchanged.
        /// </summary>
        public static BoardGameController Instance = null;

        [SerializeField] private BoardGameSpawnerManager _boardGameSpawnerManager;
        [SerializeField] private BoardGameStatisticsManager _statisticsManager;
        [SerializeField] private PlayerTurnActions.Settings actionSettings;

        [Zenject.Inject]
        private UITutorialLayerManager _tutorialLayerManager;

        /// <summary>
        /// Board GUI
        /// </summary>
        private CharsSelectionManager _charSelection;
        private CharactersSkillsAboveHeadManager _charSkillsAboveHeadManager;
        private ResultScreenManager _resultScreenManager;

        //managers
        private BoardGameFleeManager _fleeManager;
        private Tutorial.BoardTutorialManager _tutorialManager;
        /// <summary>
        /// Starts true, so the controller reports itself idle until something clears
        /// ExecutionAllowed.
        /// </summary>
        private bool _executionAllowed = true;
        /// <summary>
        /// Workers that the game-over sequence polls, in order, until each reports IsWorking false.
        /// </summary>
        private List<IBoardWorker> boardWorkers;

        #endregion

        #region Managers

        public BoardGamePlayerTurn BoardPlayerTurn { get; private set; }
        public BoardGameZombieTurn BoardZombieTurn { get; private set; }
        public BoardGameSpawnTurn BoardSpawnTurn { get; private set; }
        public BoardGameProgressManager ProgressManager { get; private set; }
        public BoardGameTimeManager TimeManager { get; private set; }
        public BoardGameSpawnerManager BoardGameSpawnerManager { get; private set; }
        public MissionManager MissionManager { get; private set; }
        public AutoSaveManager AutoSaveManager { get; private set; }
        public Map.BoardGameBoardInfoHolder BoardInfoHolder { get; private set; }
        public ManholesManager MannholeManager { get; private set; }
        public TouchCameraBoardGame TouchCamera { get; private set; }

        #endregion

        #region Board Features

        public BoardGameDangerLevel BoardDangerLevel { get; private set; }
        public BoardGameNoiseManager BoardNoiseManager { get; private set; }
        public BoardGameZombiesStatusManager BoardZombieStatusManager { get; private set; }

        #endregion

        #region Interface

        /// <summary>
        /// Live list from the board info holder, which starts empty there; StartGame reads index 0,
        /// so at least one character must exist by then.
        /// </summary>
        public List<BoardCharacter> BoardCharacters => BoardInfoHolder.AllMapCharacters;
        /// <summary>
        /// True when StartGame found a saved session already marked finished.
        /// </summary>
        public bool WasStartedAsFinished { get; private set; }

        #endregion

        #region Events

        public event Action OnGameStart;
        public event Action OnGameOver;
        public event Action OnPlayerTurnStart;
        public event Action OnPlayerTurnEnd;
        public event Action OnZombieTurnStart;
        public event Action OnZombieTurnEnd;
        public event Action OnSpawnTurnStart;
        public event Action OnSpawnTurnEnd;
        public event Action OnGameLoopEnd;
        public event Action OnCharacterDiead;

        #endregion

        #region Properties

        /// <summary>
        /// True from StartGame until the first full player, zombie and spawn round ends.
        /// </summary>
        public bool IsFirstLoop { get; private set; }

        #endregion

        #region IBoardWorker

        public bool ExecutionAllowed
        {
            get { return _executionAllowed; }
            set { _executionAllowed = value; }
        }

        /// <summary>
        /// The controller counts as busy whenever execution is not allowed.
        /// </summary>
        public bool IsWorking
        {
            get { return !ExecutionAllowed; }
        }

        #endregion

        public GameTurn GameTurn { get; private set; }
        public IBackendMission Mission { get; private set; }
        public IBoardGameSettings Settings { get; private set; }

        private void Awake()
        {
            if (Instance == null) Instance = this;
            else if (Instance != null && Instance != this) Destroy(gameObject);

            // Clears any handlers attached to OnPlayerTurnStart; the other events keep theirs.
            OnPlayerTurnStart = null;
        }

        /// <summary>
        /// Must run before StartGame, and the order inside matters. The mission, settings, save and
        /// board data are stored first because BoardDangerLevel reads the characters and the save
        /// in its constructor. The flee manager must exist before StartGame so that its OnGameStart
        /// subscription fires.
        /// </summary>
        public void Init(Map.BoardGameBoardInfoHolder boardInfoHolder, AutoSaveManager saveManager, IBackendMission mission, IBoardGameSettings settings)
        {
            Mission = mission;
            this.Settings = settings;
            this.AutoSaveManager = saveManager;
            BoardInfoHolder = boardInfoHolder;

            // Needs a main camera that carries TouchCameraBoardGame.
            TouchCamera = Camera.main.GetComponent<TouchCameraBoardGame>();
            TouchCamera.Init();

            BoardDangerLevel = new BoardGameDangerLevel(this, this, settings, AutoSaveManager);
            BoardNoiseManager = new BoardGameNoiseManager();

            BoardGameSpawnerManager = new BoardGameSpawnerManager(settings);

            BoardPlayerTurn = new BoardGamePlayerTurn(this, this, actionSettings);
            MissionManager = new MissionManager();
            TimeManager = new BoardGameTimeManager();
            MannholeManager = new ManholesManager(this);
            ProgressManager = new BoardGameProgressManager();
            _charSelection = new CharsSelectionManager(BoardCharacters);
            BoardZombieTurn = new BoardGameZombieTurn(this);
            BoardSpawnTurn = new BoardGameSpawnTurn(this, this, BoardGameSpawnerManager);

            _charSkillsAboveHeadManager = new CharactersSkillsAboveHeadManager(BoardCharacters);
            _resultScreenManager = new ResultScreenManager(AutoSaveManager, ProgressManager);
            _statisticsManager.Init(AutoSaveManager, ProgressManager);
            _fleeManager = new BoardGameFleeManager(MissionManager, this);
            _tutorialManager = new Tutorial.BoardTutorialManager(_tutorialLayerManager, AutoSaveManager);

            BoardZombieStatusManager = new BoardGameZombiesStatusManager(this);
            // The controller itself, the mission goal display and the player turn are the workers
            // waited on at game over.
            boardWorkers = new List<IBoardWorker>()
            {
                this,
                UI.UIManager.Instance.GeneralBackUI.MissionGoalDisplay,
                BoardPlayerTurn
            };
        }

        /// <summary>
        /// OnGameStart fires before the saved-session check, so its listeners run even for a
        /// session that goes straight to game over.
        /// </summary>
        public void StartGame()
        {
            GameTurn = GameTurn.PlayerTurn;
            IsFirstLoop = true;
            MissionManager.Init(AutoSaveManager);
            if (OnGameStart != null) OnGameStart();
            // Centres the camera on the first character in x and y and keeps its depth.
            Camera.main.transform.position = new Vector3(
                BoardCharacters[0].transform.position.x,
                BoardCharacters[0].transform.position.y,
                Camera.main.transform.position.z);

            // A session saved as finished skips play: time stops and the result flow starts at
            // once.
            if (AutoSaveManager.GetSavedSessionData() != null &&
                AutoSaveManager.GetSavedSessionData().missionFinished)
            {
                WasStartedAsFinished = true;
                TimeManager.StopTimeScale();
                GameOver();
            }
            else
            {
                // Saves once before the first player turn begins.
                AutoSaveManager.Save();
                StartPlayerTurn();
            }
        }

        private void StartPlayerTurn()
        {
            // Each Start method returns early after game over, so no new turn begins.
            if (GameTurn == GameTurn.GameOver) return;
            GameTurn = GameTurn.PlayerTurn;
            BoardPlayerTurn.StartTurn();
            // TurnCount counts player turns and is incremented after the turn has started.
            ProgressManager.TurnCount++;
            if (OnPlayerTurnStart != null) OnPlayerTurnStart();
        }

        private void StartZombieTurn()
        {
            if (GameTurn == GameTurn.GameOver) return;
            BoardZombieTurn.StartTurn();
            if (OnZombieTurnStart != null) OnZombieTurnStart();
        }

        private void StartSpawnTurn()
        {
            if (GameTurn == GameTurn.GameOver) return;
            // Unlike the other turns, here the start event fires before the turn itself begins.
            if (OnSpawnTurnStart != null) OnSpawnTurnStart();
            BoardSpawnTurn.StartTurn();
        }

        /// <summary>
        /// Advances one phase. Each case raises the ending phase's event, sets the next phase and
        /// starts it. After a spawn turn it also raises OnGameLoopEnd and autosaves before the next
        /// player turn. GameOver has no case, so calling this after game over does nothing.
        /// </summary>
        public void EndTurn()
        {
            switch (GameTurn)
            {
                case GameTurn.PlayerTurn:
                    if (OnPlayerTurnEnd != null) OnPlayerTurnEnd();
                    GameTurn = GameTurn.ZombiesTurn;
                    StartZombieTurn();
                    break;
                case GameTurn.ZombiesTurn:
                    if (OnZombieTurnEnd != null) OnZombieTurnEnd();
                    GameTurn = GameTurn.ZombieSpawnTurn;
                    StartSpawnTurn();
                    break;
                case GameTurn.ZombieSpawnTurn:
                    if (OnSpawnTurnEnd != null) OnSpawnTurnEnd();
                    if (OnGameLoopEnd != null) OnGameLoopEnd();
                    GameTurnsLoopEnded();
                    GameTurn = GameTurn.PlayerTurn;
                    StartPlayerTurn();
                    break;
            }
        }

        private void GameTurnsLoopEnded()
        {
            // Marks that the first round is over and autosaves after every full round.
            IsFirstLoop = false;
            AutoSaveManager.Save();
        }

        public void CharacterDiead(BoardCharacter character)
        {
            // Any living character keeps the game going. Only when every character is dead is the
            // mission marked failed and game over started. OnCharacterDiead fires in both cases,
            // after any game-over call.
            var characterAlive = false;
            foreach (var item in this.BoardCharacters)
            {
                if (!item.Health.IsDead)
                {
                    characterAlive = true;
                }
            }

            if (!characterAlive)
            {
                MissionManager.MissionStatus = MissionStatus.Failed;
                GameOver();
            }
            if (OnCharacterDiead != null) OnCharacterDiead();
        }

        public void MissionGoalReached()
        {
            GameOver();
        }

        /// <summary>
        /// Only the first call has any effect, so OnGameOver fires once and the closing coroutine
        /// runs once.
        /// </summary>
        public void GameOver()
        {
            if (GameTurn == GameTurn.GameOver) return;
            GameTurn = GameTurn.GameOver;
            if (OnGameOver != null) OnGameOver();

            StartCoroutine(StartGameOver());
        }

        private IEnumerator StartGameOver()
        {
            // Defers the closing steps by one frame before the workers are polled.
            yield return null;
            yield return StartCoroutine(WaitForWorkers());
            // Saves only after every worker is idle, then shows the results.
            AutoSaveManager.Save();
            _resultScreenManager.ShowResultScreen();
        }

        /// <summary>
        /// Polls the workers in list order, one frame at a time. A null entry counts as idle, and a
        /// worker already passed is not checked again.
        /// </summary>
        private IEnumerator WaitForWorkers()
        {
            for (int i = 0; i < boardWorkers.Count; i++)
            {
                while (boardWorkers[i] != null && boardWorkers[i].IsWorking)

                {
                    yield return null;
                }
            }
        }
    }
}

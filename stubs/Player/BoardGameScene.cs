// Stand-in for the Unity player: what "BoardGameScene", "BoardGame" and the board's prefabs would hold (there are no scene or
// prefab files here), built in code with blank art; only the game's own classes do the work, placed as those files would.
// "BoardGameScene" is loaded by the project loader with the mission's id bound for BoardGameSetuper; its SceneLoader's first
// handler loads "BoardGame" (the board's logic, also loaded by the level editor) beside it. "BoardGame" has its own
// SceneContext, through which AttackAction resolves BoardGameInstaller's pools, BoardGameSpawnerManager the ZombiesCatalog,
// the goal icons MissionGoalIconsCatalog and the speech bubbles BoardGameController; the HUD and the on-board UI find
// BoardGameController.Instance in their Awake and Start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Actions;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.BoardParts;
using Selrolor.Zombicide.Ingame.CharacterSpeeches;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using Selrolor.Zombicide.Ingame.Survivor;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Ingame.Zombies;
using Selrolor.Zombicide.LevelEditor;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.AsyncOperations;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Zenject;

using static Player.Scenes;

namespace Player
{
    public static class BoardGameScene
    {
        public const string BOARD_GAME_SCENE = "BoardGameScene";

        private const int ZONES_LAYER = 8;
        private const int TILES_LAYER = 13;

        // zones stand ZONE_STEP apart so that street zones do not merge
        private const float ZONE_SIZE = 5f;
        private const float ZONE_STEP = 6f;

        private static readonly BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // never made by Fill: board pieces and the scene's singletons
        private static readonly Type[] NOT_FILLED =
        {
            typeof(BoardPart), typeof(BoardGameController), typeof(UIManager), typeof(OnBoardUIManager), typeof(CameraMover),
            typeof(Camera), typeof(Context), typeof(MonoInstaller), typeof(UIWindowsManager), typeof(SceneLoader), typeof(LoaderHandler),
        };

        // the levels named by the shipped missions' settings
        private static readonly Dictionary<string, Action<GameObject, GameObject>> LEVELS = new Dictionary<string, Action<GameObject, GameObject>>
        {
            { "Level_story_1_1_1", BuildFirstLevel },
            { "Level_story_1_1_2", BuildKillLevel },
            { "Level_scavenge_1_1", BuildSupplyLevel },
        };

        // preloaded by the project loader
        public static readonly string[] ASSET_PACKS = { "Packs/ig-characters-gfx", "Packs/ig-zombies-gfx" };

        public static void Register()
        {
            Runtime.RegisterScene(BOARD_GAME_SCENE, BuildScene);
            Runtime.RegisterScene(ConstantsScenes.GetSceneName(ConstantsScenes.Scene.BoardGame), BuildGameLogicScene);
            Runtime.RegisterResource(ASSET_PACKS[0], BuildSurvivorsSpritesPack("ig-characters-gfx"));
            Runtime.RegisterResource(ASSET_PACKS[1], BuildZombiesBodiesPack("ig-zombies-gfx"));

            Runtime.RegisterResource("Prefabs/Tile/TILE_1B", BuildTile("TILE_1B"));
            Runtime.RegisterResource("Prefabs/Door/StandardDoor", BuildConnector<BoardDoorToken>("StandardDoor"));
            Runtime.RegisterResource("Prefabs/CharacterSpawner/CharactersSpawn", Token<BoardCharacterSpawnerToken>("CharactersSpawn").gameObject);
            Runtime.RegisterResource("Prefabs/ZombieSpawner/ZombieSpawner", Token<BoardZombieSpawnerToken>("ZombieSpawner").gameObject);
            Runtime.RegisterResource("Prefabs/ZombieAtStart/ZombieAtStart", Token<BoardZombieAtStartToken>("ZombieAtStart").gameObject);
            Runtime.RegisterResource("Prefabs/Search/SearchToken", Token<BoardSearchToken>("SearchToken").gameObject);
            Runtime.RegisterResource("Prefabs/Exit/ExitToken", Token<BoardExitToken>("ExitToken").gameObject);
            Runtime.RegisterResource("Prefabs/Noise/NoiseToken", Token<BoardNoiseToken>("NoiseToken").gameObject);
            Runtime.RegisterResource("Prefabs/Objective/ObjectiveToken", Token<BoardObjectiveToken>("ObjectiveToken").gameObject);
            Runtime.RegisterResource("Prefabs/Objective/SurvivorToken", Token<BoardSurvivorToken>("SurvivorToken").gameObject);
            Runtime.RegisterResource("Prefabs/Manhole/Manhole", Token<BoardManholeToken>("Manhole").gameObject);
            Runtime.RegisterResource("Prefabs/Objective/FoodToken", Token<BoardFoodToken>("FoodToken").gameObject);
            Runtime.RegisterResource("Prefabs/Objective/ClueToken", Token<BoardObjectiveToken>("ClueToken").gameObject);
            Runtime.RegisterResource("Prefabs/Barricade/BigBarricade", BuildConnector<BoardBarricadeToken>("BigBarricade"));
            Runtime.RegisterResource("Prefabs/Barricade/SmallBarricade", BuildConnector<BoardBarricadeToken>("SmallBarricade"));

            foreach (var level in LevelNames().Where(LEVELS.ContainsKey))
            {
                Runtime.RegisterResource(BoardGameSetuper.LEVELS_RESOURCES_PATH + level, BuildLevel(level, LEVELS[level]));
            }
        }

        #region The scene

        private static void BuildScene()
        {
            new GameObject("SceneContext").AddComponent<SceneContext>();

            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraMover>();
            camera.AddComponent<TouchCameraBoardGame>();
            camera.AddComponent<InputManager>();

            var setuper = new GameObject("BoardGameSetuper").AddComponent<BoardGameSetuper>();
            Set(setuper, "_characterPrefab", BuildCharacter());

            BuildWindows();

            var sceneLoader = Bound<SceneLoader>(null, "SceneLoader");
            Set(sceneLoader, "handlers", new LoaderHandler[]
            {
                Handler<AdditiveSceneLoaderHandler>(sceneLoader, ("sceneToLoad", ConstantsScenes.Scene.BoardGame)),
                Handler<WaitForSecondsRealtimeLoaderHandler>(sceneLoader, ("delay", 0.5f)),
                Handler<StartSceneResetLoaderHandler>(sceneLoader),
            });
        }

        // "BoardGame": the board's logic and its UI, with their own SceneContext
        private static void BuildGameLogicScene()
        {
            var contextObject = new GameObject("SceneContext");
            var context = contextObject.AddComponent<SceneContext>();
            var installer = contextObject.AddComponent<BoardGameInstaller>();
            Set(installer, "actionButtonPrefab", BuildActionButton());
            Set(installer, "attackTargetPrefab", BuildAttackTarget());
            context.monoInstallers.Add(installer);
            var speeches = contextObject.AddComponent<BoardCharacterSpeechesInstaller>();
            Set(speeches, "speechViewPrefab", Asset<BoardCharacterSpeechesView>("CharacterSpeechView"));
            context.monoInstallers.Add(speeches);
            context.scriptableObjectInstallers.Add(BuildZombiesCatalog());
            var goalIcons = ScriptableObject.CreateInstance<MissionGoalIconsCatalog>();
            Set(goalIcons, "_icons", new MissionGoalIconsCatalog.GoalIcon[0]);
            Set(goalIcons, "_killZombiesIcons", new MissionGoalIconsCatalog.KillNZombiesGoalIcons[0]);
            context.scriptableObjectInstallers.Add(goalIcons);

            var controller = Bound<BoardGameController>(null, "BoardGameController");
            Set(controller, "_statisticsManager", Child(controller.gameObject, "Statistics").AddComponent<BoardGameStatisticsManager>());
            var actionSettings = new PlayerTurnActions.Settings
            {
                medicEffect = Asset<OnBoardMedicEffect>("MedicEffect"),
                noiseToken = Token<BoardNoiseToken>("NoiseTokenEffect"),
                molotovObject = Asset<Molotov>("Molotov"),
                attackSettings = new AttackAction.Settings(),
            };
            Fill(actionSettings.molotovObject, 2);
            Set(controller, "actionSettings", actionSettings);
            BuildUI();
            Bound<UITutorialLayerManager>(null, "UITutorialLayer");
        }

        private static void BuildUI()
        {
            var root = new GameObject("UIManager", typeof(RectTransform));
            var manager = root.AddComponent<UIManager>();
            Set(manager, "_uiCamera", Child(root, "UICamera").AddComponent<Camera>());
            foreach (var field in new[] { "_uiHideManager", "_generalBackUI", "_characterUI", "_zombieSpawnUi", "_actionHelpersUI", "_generalFrontUI" })
            {
                var info = Field(manager.GetType(), field);
                var part = (Component)Child(root, info.FieldType.Name, true).AddComponent(info.FieldType);
                info.SetValue(manager, part);
                if (part is CharacterUI characterUI)
                {
                    BuildEndTurn(characterUI);
                }
                Fill(part, 4);
            }
            foreach (var abilities in root.GetComponentsInChildren<UIOnBoardAbilitiesList>(true))
            {
                Child(abilities.gameObject, "Panel", true).AddComponent<UIElementMoveShowHideEffect>();
            }
            var onBoardUI = Child(root, "OnBoardUIManager").AddComponent<OnBoardUIManager>();
            Set(onBoardUI, "_zoneButtonPrefab", BuildZoneButton());
            Child(root, "ActionsIconsHolder").AddComponent<ActionsIconsHolder>();
            var flee = Child(root, "FleeButton", true).AddComponent<UIOpenFleeAction>();
            Runtime.AddPersistentListener(flee.gameObject.AddComponent<Button>().onClick, flee, nameof(flee.Execute));
            BuildAnimations(root);
        }

        // the HUD's end turn: its button shows the confirmation, whose confirm button ends the player's turn
        private static void BuildEndTurn(CharacterUI characterUI)
        {
            var endTurn = Child(characterUI.gameObject, "EndTurn", true).AddComponent<UIEndTurnController>();
            Set(characterUI, "_endTurn", endTurn);
            var overlay = Child(endTurn.gameObject, "ScreenOverlay", true);
            overlay.AddComponent<Image>();
            overlay.SetActive(false);
            Set(endTurn, "screenOverlay", overlay);
            var button = Child(endTurn.gameObject, "EndTurnButton", true).AddComponent<Button>();
            Set(endTurn, "endTurnImage", button.gameObject.AddComponent<Image>());
            Runtime.AddPersistentListener(button.onClick, endTurn, nameof(endTurn.ShowConfirmation));
            var confirmation = Child(endTurn.gameObject, "Confirmation", true);
            Set(endTurn, "confirmWindowShowHideEffect", confirmation.AddComponent<UIElementMoveShowHideEffect>());
            var confirm = Child(confirmation, "ConfirmButton", true).AddComponent<Button>();
            Runtime.AddPersistentListener(confirm.onClick, endTurn, nameof(endTurn.HideConfirmation));
            Runtime.AddPersistentListener(confirm.onClick, endTurn, nameof(endTurn.ConfirmEndTurn));
            var cancel = Child(confirmation, "CancelButton", true).AddComponent<Button>();
            Runtime.AddPersistentListener(cancel.onClick, endTurn, nameof(endTurn.HideConfirmation));
            confirmation.SetActive(false);
        }

        // the animator states whose clips' events the board waits on: the goal bar's and counter's updates, and the danger level's
        // interstitial (on its own object; its clip reaches each survivor's line in turn)
        private static void BuildAnimations(GameObject root)
        {
            var goalDisplay = root.GetComponentInChildren<MissionGoalDisplay>(true);
            Runtime.AddAnimatorState(goalDisplay.GetComponent<Animator>(), "Update", 1.5f, ClipEvent(0.5f, nameof(goalDisplay.UpdateGoalBar)),
                ClipEvent(0.75f, nameof(goalDisplay.UpdateGoalTitleAndCounter)), ClipEvent(0.75f, nameof(goalDisplay.UpdateGoalIcon)), ClipEvent(1.5f, nameof(goalDisplay.AnimationDone)));
            var counter = root.GetComponentInChildren<GoalCounter>(true);
            Runtime.AddAnimatorState(counter.GetComponent<Animator>(), "UpdateCounter", 0.5f,
                ClipEvent(0.25f, nameof(counter.UpdateCounterNumber)), ClipEvent(0.5f, nameof(counter.AnimationDone)));

            var interstitial = root.GetComponentInChildren<LevelUpInterstitial>(true);
            var animator = interstitial.gameObject.AddComponent<Animator>();
            Set(interstitial, "animator", animator);
            interstitial.gameObject.SetActive(false);
            var events = new List<AnimationEvent> { ClipEvent(0f, nameof(interstitial.PlaySoundEffect)), ClipEvent(1f, nameof(interstitial.FinishAnimationIfNoNewAbilities)) };
            int characters = ((Array)Field(typeof(LevelUpInterstitial), "characterInfos").GetValue(interstitial)).Length;
            for (int i = 1; i <= characters; i++)
            {
                var reached = ClipEvent(1f + i, nameof(interstitial.CharacterAnimationReached));
                reached.intParameter = i;
                events.Add(reached);
            }
            events.Add(ClipEvent(characters + 2f, nameof(interstitial.AnimFinished)));
            Runtime.AddAnimatorState(animator, null, characters + 2f, events.ToArray());
        }

        private static AnimationEvent ClipEvent(float time, string method)
        {
            return new AnimationEvent { time = time, functionName = method };
        }

        // the in-game windows on the board's canvas: prefabs that the group loads when the game first asks for them; the loading
        // and error screens above them
        private static void BuildWindows()
        {
            var root = new GameObject("UIWindowsManager", typeof(RectTransform));
            root.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            root.AddComponent<UIWindowsManager>();
            // the blocker that the windows' promised actions inject
            var blocker = Bound<UIAsyncOperationBlocker>(root, "UIAsyncOperationBlocker");
            var blockerLayer = Child(blocker.gameObject, "Blocker", true);
            blockerLayer.SetActive(false);
            Set(blocker, "uiBloker", blockerLayer.transform);
            Bound<BoardGameEndFlowHandler>(root, "BoardGameEndFlowHandler");
            var group = Child(root, "Ingame", true).AddComponent<UIWindowsGroup>();
            var windows = new List<UIWindowsGroup.WindowsReference>();
            foreach (var id in new[] { UIWindowID.mission_result, UIWindowID.mission_no_result, UIWindowID.mission_flee, UIWindowID.mission_search_results, UIWindowID.warning_bar, UIWindowID.survivor_rescued })
            {
                // the result window is placed in the scene, whose context injects its actions
                bool inScene = id == UIWindowID.mission_result;
                var window = inScene ? Child(group.gameObject, id.ToString(), true) : PrefabAsset(id.ToString(), true);
                window.SetActive(!inScene);
                var component = window.AddComponent<UIWindowComponent>();
                Set(component, "_id", id);
                if (id == UIWindowID.mission_result)
                {
                    Fill(window.AddComponent<UIResultScreen>(), 2);
                    // its button ends the board through the end flow (the mission's pass begun or failed), then a won mission goes
                    // on to the pass's rewards and a lost or fled one back to the camp; the switch shows the mission status's button
                    var reward = EndBoardButton<LoadSceneGameAction>(window, "RewardButton", "LoadRewardScene");
                    reward.scene = ConstantsScenes.Scene.RewardScene;
                    reward.async = true;
                    var quit = EndBoardButton<QuitIngameAction>(window, "EndButton", "QuitIngame");
                    var variants = new UIResultScreenMissionResultSwitch.UIResultScreenMissionResultSwitchVarian[2];
                    for (int i = 0; i < variants.Length; i++)
                    {
                        variants[i] = new UIResultScreenMissionResultSwitch.UIResultScreenMissionResultSwitchVarian
                            { value = MissionStatus.Succseed, condition = i == 0 ? UISwitchCondition.Equal : UISwitchCondition.NotEqual, onExecuted = new UnityEngine.Events.UnityEvent() };
                        Runtime.AddPersistentListener(variants[i].onExecuted, reward.transform.parent.gameObject, nameof(GameObject.SetActive), i == 0);
                        Runtime.AddPersistentListener(variants[i].onExecuted, quit.transform.parent.gameObject, nameof(GameObject.SetActive), i != 0);
                    }
                    Set(window.AddComponent<UIResultScreenMissionResultSwitch>(), "_variants", variants);
                    continue;
                }
                else if (id == UIWindowID.mission_flee)
                {
                    Fill(window.AddComponent<UIFleePopup>(), 2);
                }
                else if (id == UIWindowID.survivor_rescued)
                {
                    Fill(window.AddComponent<UISurvivorRescuedPopup>(), 2);
                }
                if (id == UIWindowID.mission_search_results || id == UIWindowID.survivor_rescued)
                {
                    // the found weapon's and the rescued survivor's popups are closed by their button
                    var close = Child(window, "CloseButton", true).AddComponent<Button>();
                    var action = close.gameObject.AddComponent<UICloseWindowAction>();
                    Set(action, "_windowId", id);
                    Runtime.AddPersistentListener(close.onClick, action, nameof(action.Execute));
                }
                var reference = new UIWindowsGroup.WindowsReference();
                Set(reference, "_windowPrefab", component);
                windows.Add(reference);
            }
            Set(group, "_windows", windows.ToArray());
            LoadingScreens(root);
        }

        // a result button (hidden until the result's switch shows it) that ends the board, then runs its next action
        private static T EndBoardButton<T>(GameObject window, string name, string next) where T : BasicAction
        {
            var end = Child(window, name, true).AddComponent<Button>();
            end.gameObject.SetActive(false);
            var endFlow = end.gameObject.AddComponent<UIEndBoardGameAction>();
            Runtime.AddPersistentListener(end.onClick, endFlow, nameof(endFlow.Execute));
            var action = Child(end.gameObject, next).AddComponent<T>();
            Runtime.AddPersistentListener(endFlow.OnResolvedEvent, action, nameof(action.Execute));
            return action;
        }

        private static ZombiesCatalog BuildZombiesCatalog()
        {
            var catalog = ScriptableObject.CreateInstance<ZombiesCatalog>();
            var zombies = new List<ZombiesCatalog.Zombie>();
            foreach (ZombieType type in Enum.GetValues(typeof(ZombieType)))
            {
                if (type == ZombieType.OTHER) continue;
                foreach (ZombieSpecies species in Enum.GetValues(typeof(ZombieSpecies)))
                {
                    zombies.Add(new ZombiesCatalog.Zombie { ZombieType = type, ZombieSpecies = species, ZombiePrefab = BuildZombie(type, species) });
                }
            }
            Set(catalog, "zombies", zombies.ToArray());
            return catalog;
        }

        #endregion

        #region Prefabs: board pieces

        // 2 x 3 zones: streets S0 - S1 - S2 along y = 0 and S3 above S2, rooms B0 - B1 above S0 and S1 (the S0 - B0 door is the level's)
        private static GameObject BuildTile(string name)
        {
            var tile = Runtime.CreateAsset(name);
            tile.AddComponent<BoardTile>();
            tile.layer = TILES_LAYER;
            var tileCollider = tile.AddComponent<BoxCollider2D>();
            tileCollider.size = new Vector2(3f * ZONE_STEP, 2f * ZONE_STEP);
            tileCollider.offset = new Vector2(ZONE_STEP, ZONE_STEP * 0.5f);

            var s0 = Zone(tile, "S0", 0, 0, BoardZone.zone.street);
            var s1 = Zone(tile, "S1", 1, 0, BoardZone.zone.street);
            var s2 = Zone(tile, "S2", 2, 0, BoardZone.zone.street);
            var s3 = Zone(tile, "S3", 2, 1, BoardZone.zone.street);
            var b0 = Zone(tile, "B0", 0, 1, BoardZone.zone.building);
            var b1 = Zone(tile, "B1", 1, 1, BoardZone.zone.building);

            Connect(tile, s0, s1);
            Connect(tile, s1, s2);
            Connect(tile, s2, s3);
            Connect(tile, b0, b1);
            return tile;
        }

        private static BoardZone Zone(GameObject tile, string name, int column, int row, BoardZone.zone type)
        {
            var zoneObject = Child(tile, name);
            zoneObject.layer = ZONES_LAYER;
            zoneObject.transform.localPosition = new Vector3(column * ZONE_STEP, row * ZONE_STEP, 0f);
            var zoneCollider = zoneObject.AddComponent<BoxCollider2D>();
            zoneCollider.size = new Vector2(ZONE_SIZE, ZONE_SIZE);
            var spots = new List<Transform>();
            var positions = Child(zoneObject, "zonePositions");
            for (int x = -1; x <= 1; x++)
            {
                for (int y = -1; y <= 1; y += 2)
                {
                    var spot = Child(positions, "spot");
                    spot.transform.localPosition = new Vector3(x * 1.5f, y * 1.2f, 0f);
                    spots.Add(spot.transform);
                }
            }
            var positionManager = zoneObject.AddComponent<ZonePositionManager>();
            Set(positionManager, "positionsHolder", positions.transform);
            Set(positionManager, "positionsInZone", spots.ToArray());
            zoneObject.AddComponent<ZoneActionManager>();
            var zone = zoneObject.AddComponent<BoardZone>();
            zone.zoneType = type;
            Set(zone, "spriteRenderer", Child(zoneObject, "Render").AddComponent<SpriteRenderer>());
            Set(zone, "myCollider", zoneCollider);
            Set(zone, "noiseDisplayer", Child(zoneObject, "Noise"));
            Set(zone, "fogPrefab", Runtime.CreateAsset("Fog").transform);
            return zone;
        }

        private static void Connect(GameObject tile, BoardZone a, BoardZone b)
        {
            var connector = BuildConnectorOn<BoardConnectionToken>(Child(tile, "Connection_" + a.name + "_" + b.name));
            Place(connector, a.transform.localPosition, b.transform.localPosition);
        }

        private static GameObject BuildConnector<T>(string name) where T : BoardConnectionToken
        {
            var root = Runtime.CreateAsset(name);
            var connector = BuildConnectorOn<T>(root);
            connector.zoneA.localPosition = new Vector3(0f, -1f, 0f);
            connector.zoneB.localPosition = new Vector3(0f, 1f, 0f);
            return root;
        }

        private static T BuildConnectorOn<T>(GameObject owner) where T : BoardConnectionToken
        {
            var connector = owner.AddComponent<T>();
            connector.zoneA = Child(owner, "zoneA").transform;
            connector.zoneB = Child(owner, "zoneB").transform;
            if (connector is BoardDoorToken door)
            {
                Set(door, "spritesOfDoors", new[] { new BoardDoorToken.doorSprites() });
                Set(door, "spriteRenderer", owner.AddComponent<SpriteRenderer>());
                var icon = Child(owner, "LockedIcon");
                icon.AddComponent<SpriteRenderer>();
                Set(door, "lockedDoorIcon", icon.AddComponent<LockedConnectorIcon>());
            }
            else if (connector is BoardBarricadeToken)
            {
                Fill(connector, 3);
            }
            return connector;
        }

        private static void Place(BoardConnectionToken connector, Vector3 centerA, Vector3 centerB)
        {
            var middle = (centerA + centerB) * 0.5f;
            var direction = (centerB - centerA).normalized;
            float gapToPoint = (ZONE_STEP - ZONE_SIZE) * 0.5f + 1f;
            connector.transform.localPosition = middle;
            connector.zoneA.localPosition = -direction * gapToPoint;
            connector.zoneB.localPosition = direction * gapToPoint;
        }

        private static T Token<T>(string name) where T : MonoBehaviour
        {
            var root = Runtime.CreateAsset(name);
            var token = root.AddComponent<T>();
            Fill(token, 3);
            return token;
        }

        // as the level editor makes it; the order of the spawners under their holder is their id
        private static GameObject BuildLevel(string name, Action<GameObject, GameObject> contents)
        {
            var level = Runtime.CreateAsset(name);
            level.tag = "Level";
            var setter = level.AddComponent<LevelSetter>();
            var map = Child(level, "Map");
            var goals = Child(level, "Goals");
            setter._mapRoot = map.transform;
            setter._goalsRoot = goals.transform;
            setter._tutorialRoot = Child(level, "Tutorial").transform;

            Setter<TileSetter>(map, "Tile", 0f, 0f);
            Setter<CharactersSpawnSetter>(map, "CharactersSpawn", 0f, 0f);
            Setter<ZombieSpawnerSetter>(Child(map, "ZombieSpawners"), "ZombieSpawner", 2f * ZONE_STEP, -1.5f);
            contents(map, goals);
            return level;
        }

        // the first mission ("collect_objectives", one objective)
        private static void BuildFirstLevel(GameObject map, GameObject goals)
        {
            var door = Setter<DoorSetter>(map, "Door_S0_B0", 0f, ZONE_STEP * 0.5f);
            door.transform.localScale = new Vector3(1f, (ZONE_STEP - ZONE_SIZE) * 0.5f + 1f, 1f);
            Walker(map, "Walker", ZONE_STEP, 0f);
            Set(Setter<SearchTokenSetter>(map, "Search", ZONE_STEP, ZONE_STEP), "_searchId", "se_1");
            Set(Setter<SearchTokenSetter>(map, "SearchStart", -1.5f, -1.5f), "_searchId", "se_1");
            var objective = Setter<ObjectiveTokenSetter>(map, "Objective", 1.5f, -1.5f);
            var exit = Setter<ExitSetter>(map, "Exit", ZONE_STEP, 1.5f);
            Setter<ManholeSetter>(map, "Manhole", 2f * ZONE_STEP, 1.5f);

            Collect(goals, objective);
            var goal = Child(goals, "ReachExit").AddComponent<ReachExitZoneGoal>();
            Set(goal, "exitToken", exit);
            Set(goal, "_descriptionLocalizeID", "lo_ig_mission_goal_reach_exit");

            // shown on a new player's first start until the first move
            var tutorial = map.transform.parent.Find("Tutorial").gameObject;
            var step = Child(tutorial, "MoveStep").AddComponent<UITutorialStep>();
            Set(step, "id", "tu_board_move");
            step.enableTrigger = TutorialTrigger.ingame_start;
            step.disableTrigger = TutorialTrigger.move_performed;
            tutorial.AddComponent<BoardTutorialStepsSetter>();
        }

        // "Clear the street" ("kill_zombies")
        private static void BuildKillLevel(GameObject map, GameObject goals)
        {
            Barricade(map);
            Walker(map, "Walker", ZONE_STEP, 0f);
            Walker(map, "WalkerInside", -1.5f, ZONE_STEP);

            var kill = Child(goals, "KillZombies").AddComponent<KillNZombiesGoal>();
            Set(kill, "numberOfZombiesToKill", 2);
            Set(kill, "typesOfZombiesToKill", new[] { ZombieType.WALKER });
            Set(kill, "speciesOfZombiesToKill", new[] { ZombieSpecies.STANDARD });
            Set(kill, "_descriptionLocalizeID", "lo_ig_mission_goal_kill_zombies");
        }

        // "Supply run" ("collect_objectives", three objectives: the clue and the food, then the survivor found with the food)
        private static void BuildSupplyLevel(GameObject map, GameObject goals)
        {
            Barricade(map);
            var clue = Setter<ClueTokenSetter>(map, "Clue", 1.5f, -1.5f);
            var food = Setter<FoodTokenSetter>(map, "Food", 0f, ZONE_STEP);
            Set(food, "foodValue", 5);
            var survivor = Setter<SurvivorTokenSetter>(map, "Survivor", 1.5f, ZONE_STEP + 1.5f);

            Collect(goals, clue, food);
            var rescue = Child(goals, "RescueSurvivor").AddComponent<RescueSurvivorGoal>();
            rescue.survivorToRescue = survivor;
            Set(rescue, "popupTextLocalizationKey", "lo_ig_survivor_rescued");
            Set(rescue, "_descriptionLocalizeID", "lo_ig_mission_goal_rescue_survivor");
        }

        private static void Walker(GameObject map, string name, float x, float y)
        {
            var walker = Setter<ZombieAtStartSetter>(map, name, x, y);
            walker.zombieType = ZombieType.WALKER;
            walker.zombieSpecies = ZombieSpecies.STANDARD;
            walker.health = 1;
        }

        // where the first level has its door
        private static void Barricade(GameObject map)
        {
            var barricade = Setter<BarricadeSetter>(map, "Barricade_S0_B0", 0f, ZONE_STEP * 0.5f);
            barricade.transform.localScale = new Vector3(1f, (ZONE_STEP - ZONE_SIZE) * 0.5f + 1f, 1f);
            Set(barricade, "_helthPoints", 1);
        }

        private static void Collect(GameObject goals, params ObjectiveTokenSetter[] objectives)
        {
            var collect = Child(goals, "CollectObjectives").AddComponent<CollectObjectivesGoal>();
            collect.objectives = objectives.Select(x => new CollectObjectivesGoal.ObjectiveInfo { objectiveToCollect = x, expiernce = 1, tokensToChange = new GameObject[0] }).ToArray();
            Set(collect, "_descriptionLocalizeID", "lo_ig_mission_goal_collect_objectives");
        }

        private static T Setter<T>(GameObject map, string name, float x, float y) where T : Component
        {
            var owner = Child(map, name);
            owner.transform.localPosition = new Vector3(x, y, 0f);
            return owner.AddComponent<T>();
        }

        private static IEnumerable<string> LevelNames()
        {
            return new HashSet<string>(ShippedValues("\"level\"\\s*:\\s*\"([^\"]+)\""));
        }

        // as the bundle holds them
        private static AssetPack BuildSurvivorsSpritesPack(string path)
        {
            var pack = ScriptableObject.CreateInstance<AssetPack>();
            var sprites = new HashSet<string>(ShippedValues("\"label\"\\s*:\\s*\"(ch_[^\"]+)\"")).Select(id =>
            {
                var asset = ScriptableObject.CreateInstance<CharacterInGameSprites>();
                asset.name = id + "_body";
                return (UnityEngine.Object)asset;
            });
            Set(pack, "path", path);
            Set(pack, "assets", sprites.ToArray());
            return pack;
        }

        // blank figures, as the bundle holds them
        private static AssetPack BuildZombiesBodiesPack(string path)
        {
            var bodies = new List<UnityEngine.Object>();
            foreach (ZombieType type in Enum.GetValues(typeof(ZombieType)))
            {
                foreach (ZombieSpecies species in Enum.GetValues(typeof(ZombieSpecies)))
                {
                    bodies.Add(Runtime.CreateAsset(string.Format("Zombie_{0}_{1}_body", species, type)));
                }
            }
            var pack = ScriptableObject.CreateInstance<AssetPack>();
            Set(pack, "path", path);
            Set(pack, "assets", bodies.ToArray());
            return pack;
        }

        private static IEnumerable<string> ShippedValues(string pattern)
        {
            foreach (var file in Resources.LoadAll<TextAsset>(""))
            {
                foreach (Match match in Regex.Matches(file.text, pattern))
                {
                    yield return match.Groups[1].Value;
                }
            }
        }

        #endregion

        #region Prefabs: actors and on-board UI

        private static BoardCharacter BuildCharacter()
        {
            var root = Runtime.CreateAsset("BoardCharacter");
            var character = root.AddComponent<BoardCharacter>();
            var factory = Child(root, "Body").AddComponent<BoardCharacterFactory>();
            Set(character, "_boardCharacterFactory", factory);
            Set(factory, "_maleSkeleton", BuildSkeleton("MaleSkeleton"));
            Set(factory, "_femaleSkeleton", BuildSkeleton("FemaleSkeleton"));
            var clickArea = Child(root, "ClickArea");
            var survivorUI = clickArea.AddComponent<InGameUISurvivor>();
            Set(survivorUI, "myCharacter", character);
            Set(survivorUI, "myCollider", clickArea.AddComponent<CircleCollider2D>());
            Fill(character, 4);
            return character;
        }

        private static SurvivorSkeleton BuildSkeleton(string name)
        {
            var root = Runtime.CreateAsset(name);
            var skeleton = root.AddComponent<SurvivorSkeleton>();
            var anims = Child(root, "Anims");
            anims.AddComponent<Animator>();
            Set(anims.AddComponent<BoardCharacterAnimsController>(), "myTransform", root.transform);
            Fill(skeleton, 3);
            Fill(anims.GetComponent<BoardCharacterAnimsController>(), 3);
            Set(skeleton, "animsController", anims.GetComponent<BoardCharacterAnimsController>());
            return skeleton;
        }

        private static BoardZombie BuildZombie(ZombieType type, ZombieSpecies species)
        {
            var root = Runtime.CreateAsset(string.Format("Zombie_{0}_{1}", species, type));
            var zombie = root.AddComponent<BoardZombie>();
            Set(zombie, "_zombieType", type);
            Set(zombie, "_zombieSpecies", species);
            Set(zombie, "_baseActions", type == ZombieType.RUNNER ? 2 : 1);
            Set(zombie, "_experience", type == ZombieType.ABOMINATION || type == ZombieType.ABOMB ? 5 : type == ZombieType.FATTY ? 2 : 1);
            var body = Child(root, "Body");
            Set(zombie, "_bodyBundle", "bundle://ig-zombies-gfx/" + root.name + "_body");
            Set(zombie, "animator", body.AddComponent<Animator>());
            Set(zombie, "renderTransform", body.transform);
            Set(zombie, "zombieInfo", Asset<ZombieInfoDisplay>("ZombieInfo"));
            var hitEffector = Asset<ZombieHitEffector>("ZombieHitEffector");
            ((Component)Field(typeof(ZombieHitEffector), "_dropEffect").GetValue(hitEffector)).gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
            Set(zombie, "zombieHitEffector", hitEffector);
            Fill(zombie, 3);
            return zombie;
        }

        private static OnBoardAction BuildActionButton()
        {
            var root = Runtime.CreateAsset("OnBoardAction");
            var action = root.AddComponent<OnBoardAction>();
            Set(action, "buttonSprite", Child(root, "Button").AddComponent<SpriteRenderer>());
            Set(action, "buttonArea", root.AddComponent<BoxCollider2D>());
            var icons = Child(root, "ActionIcons");
            Set(action, "_actionIconsHolder", icons.transform);
            Set(action, "actionIcons", Enumerable.Range(0, 4).Select(i => Child(icons, "Icon" + i).AddComponent<SpriteRenderer>()).ToArray());
            return action;
        }

        private static OnBoardAttackTarget BuildAttackTarget()
        {
            var root = Runtime.CreateAsset("OnBoardAttackTarget");
            root.AddComponent<Button>();
            var target = root.AddComponent<OnBoardAttackTarget>();
            Set(target, "targetView", Child(root, "View").AddComponent<SpriteRenderer>());
            return target;
        }

        private static OnBoardZone BuildZoneButton()
        {
            var root = Runtime.CreateAsset("OnBoardZone");
            return root.AddComponent<OnBoardZone>();
        }

        private static T Asset<T>(string name) where T : Component
        {
            var component = Runtime.CreateAsset(name).AddComponent<T>();
            Fill(component, 3);
            return component;
        }

        #endregion

        #region Helpers

        // a UI prefab's root has a RectTransform, so it is held under an asset, which has none
        private static GameObject PrefabAsset(string name, bool rectTransform)
        {
            return rectTransform ? Child(Runtime.CreateAsset(name), name, true) : Runtime.CreateAsset(name);
        }

        private static bool IsSerialized(FieldInfo info)
        {
            // Unity also skips fields whose type it cannot serialize; that test is left to Fill,
            // which checks each type before it fills it.
            return !info.IsStatic && !info.IsInitOnly && (info.IsPublic || info.GetCustomAttribute<SerializeField>() != null)
                && info.GetCustomAttribute<NonSerializedAttribute>() == null;
        }

        private static bool IsFillable(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericTypeDefinition
                && type != typeof(Transform) && !NOT_FILLED.Any(x => x.IsAssignableFrom(type));
        }

        // gives empty serialized references blank parts, as a prefab made with blank art would hold: a child with the component
        // (filled in turn), four parts for an empty array of components, default entries for one of values; "prefab" fields get assets
        private static void Fill(object target, int depth)
        {
            if (target == null || depth <= 0)
            {
                return;
            }
            var owner = target as Component;
            for (var type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            {
                foreach (var info in type.GetFields(FIELDS).Where(IsSerialized))
                {
                    var value = info.GetValue(target);
                    var fieldType = info.FieldType;
                    bool missing = value == null || (value is UnityEngine.Object unityObject && unityObject == null);
                    bool prefab = info.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;

                    if (fieldType == typeof(GameObject) && missing && owner != null)
                    {
                        info.SetValue(target, prefab ? Runtime.CreateAsset(info.Name) : Child(owner.gameObject, info.Name, owner.transform is RectTransform));
                    }
                    else if ((fieldType == typeof(Transform) || fieldType == typeof(RectTransform)) && missing && owner != null)
                    {
                        info.SetValue(target, (prefab ? Runtime.CreateAsset(info.Name) : Child(owner.gameObject, info.Name, fieldType == typeof(RectTransform))).transform);
                    }
                    else if (IsFillable(fieldType) && missing && owner != null)
                    {
                        var partOwner = prefab ? PrefabAsset(info.Name, owner.transform is RectTransform) : Child(owner.gameObject, info.Name, owner.transform is RectTransform);
                        var part = partOwner.GetComponent(fieldType) ?? partOwner.AddComponent(fieldType);
                        info.SetValue(target, part);
                        Fill(part, depth - 1);
                    }
                    else if (fieldType.IsArray && owner != null && value is Array array)
                    {
                        var element = fieldType.GetElementType();
                        if (IsFillable(element) && (array.Length == 0 || array.Cast<object>().All(x => x == null || (x is UnityEngine.Object o && o == null))))
                        {
                            var parts = Array.CreateInstance(element, array.Length == 0 ? 4 : array.Length);
                            for (int i = 0; i < parts.Length; i++)
                            {
                                var part = Child(owner.gameObject, info.Name + i, owner.transform is RectTransform).AddComponent(element);
                                Fill(part, depth - 1);
                                parts.SetValue(part, i);
                            }
                            info.SetValue(target, parts);
                        }
                        else if (array.Length == 0 && (element.IsValueType || (element.IsClass && element.GetCustomAttribute<SerializableAttribute>() != null && !typeof(UnityEngine.Object).IsAssignableFrom(element))))
                        {
                            var values = Array.CreateInstance(element, element.IsValueType ? 5 : 1);
                            if (!element.IsValueType) values.SetValue(Activator.CreateInstance(element), 0);
                            info.SetValue(target, values);
                        }
                    }
                    else if (value is IList list && list.Count == 0 && fieldType.IsGenericType && owner != null && IsFillable(fieldType.GetGenericArguments()[0]))
                    {
                        var part = Child(owner.gameObject, info.Name + "0", owner.transform is RectTransform).AddComponent(fieldType.GetGenericArguments()[0]);
                        Fill(part, depth - 1);
                        list.Add(part);
                    }
                    else if (value != null && !fieldType.IsValueType && fieldType.GetCustomAttribute<SerializableAttribute>() != null
                        && !typeof(UnityEngine.Object).IsAssignableFrom(fieldType) && !(value is IEnumerable) && owner != null)
                    {
                        FillSettings(value, owner, depth - 1);
                    }
                }
            }
        }

        private static void FillSettings(object settings, Component owner, int depth)
        {
            // GetFields on the settings type alone leaves out private fields declared in its base
            // classes, so those stay empty here, though Unity serializes them when they carry
            // SerializeField.
            foreach (var info in settings.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(IsSerialized))
            {
                var value = info.GetValue(settings);
                bool missing = value == null || (value is UnityEngine.Object unityObject && unityObject == null);
                if (!missing) continue;
                if (info.FieldType == typeof(GameObject))
                {
                    info.SetValue(settings, Child(owner.gameObject, info.Name));
                }
                else if (IsFillable(info.FieldType))
                {
                    var part = Child(owner.gameObject, info.Name).AddComponent(info.FieldType);
                    Fill(part, depth);
                    info.SetValue(settings, part);
                }
            }
        }

        #endregion
    }
}

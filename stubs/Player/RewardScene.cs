// Stand-in for the Unity player: what "RewardScene" would hold, built in code without art. MissionRewardLoaderHandler
// chooses it at start while a mission's pass transaction is active; buttons and events are wired by persistent calls.
using Selrolor.Zombicide;
using Selrolor.Zombicide.Actions;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.UI.AsyncOperations;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Zenject;

using static Player.Scenes;

namespace Player
{
    public static class RewardScene
    {
        public static readonly string REWARD_SCENE = ConstantsScenes.GetSceneName(ConstantsScenes.Scene.RewardScene);

        private const int ZOMBIE_FRONT_POSITIONS = 3;

        public static void Register()
        {
            Runtime.RegisterScene(REWARD_SCENE, Build);
        }

        private static void Build()
        {
            new GameObject("SceneContext").AddComponent<SceneContext>();
            var canvas = Child(null, "UICanvas", true);
            canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            // the blocker that the screen's promised actions inject
            var blocker = Bound<UIAsyncOperationBlocker>(canvas, "UIAsyncOperationBlocker");
            var blockerLayer = Child(blocker.gameObject, "Blocker", true);
            blockerLayer.SetActive(false);
            Set(blocker, "uiBloker", blockerLayer.transform);

            // the screen: installed with the mission whose pass is active
            var screen = Child(canvas, "MissionReward", true);
            screen.AddComponent<UIMissionRewardOpenTransactionInstaller>();
            var zombies = Child(screen, "Zombies", true);
            var controller = zombies.AddComponent<UIMissionRewardZombiesController>();
            var positions = new GameObject[ZOMBIE_FRONT_POSITIONS];
            for (var i = 0; i < positions.Length; i++)
            {
                positions[i] = Child(zombies, "FrontPosition" + i, true);
            }
            var cards = Child(screen, "Cards", true);
            // a reward card (blank), shown in the cards' holder by the zombie card opened, or restored by the controller
            var rewardCard = Runtime.CreateAsset("RewardCard");
            // a zombie card: its button opens the pass's next reward, whose resolution shows its reward card (persistent calls)
            var zombieCard = Runtime.CreateAsset("ZombieCard");
            var open = zombieCard.AddComponent<UIMissionPassOpenRewardPromisedAction>();
            Runtime.AddPersistentListener(zombieCard.AddComponent<Button>().onClick, open, nameof(open.Execute));
            var show = zombieCard.AddComponent<UIMissionPassShowRewardCardAction>();
            Set(show, "_rewardCardPrefab", rewardCard);
            Runtime.AddPersistentListener(open.OnResolvedEvent, show, nameof(show.Execute));
            Set(controller, "_zombieFrontPositions", positions);
            Set(controller, "_cardsHolder", cards.transform);
            Set(controller, "_zombieCardPrefab", zombieCard);
            Set(controller, "_rewardCardPrefab", rewardCard);

            // the end button: ends the pass, then the start scene is loaded
            var end = Child(screen, "EndButton", true).AddComponent<Button>();
            var endAction = end.gameObject.AddComponent<UIMissionPassEndTransactionPromisedAction>();
            Runtime.AddPersistentListener(end.onClick, endAction, nameof(endAction.Execute));
            var loadStartScene = Child(end.gameObject, "LoadStartScene").AddComponent<LoadStartSceneAction>();
            Set(loadStartScene, "async", true);
            Runtime.AddPersistentListener(endAction.OnResolvedEvent, loadStartScene, nameof(loadStartScene.Execute));

            var sceneLoader = Bound<SceneLoader>(null, "SceneLoader");
            Set(sceneLoader, "handlers", new LoaderHandler[]
            {
                Handler<WaitForSecondsRealtimeLoaderHandler>(sceneLoader, ("delay", 0.5f)),
                Handler<StartSceneResetLoaderHandler>(sceneLoader),
            });
        }
    }
}

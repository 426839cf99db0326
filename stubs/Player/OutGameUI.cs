// Stand-in for the Unity player, written for this project: the user interface that the OutGameScene file and the
// window prefabs would hold (there are none in this repository), built in code without art: the canvas, the
// UIWindowsManager with its group of windows (those the loading chain and its popups open), the services the
// actions inject (trading check popup, async operation blocker), the windows' installers and
// their buttons wired to the project's actions as the prefabs wire them (Button.onClick -> action.Execute).
using System.Reflection;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Achievements;
using Selrolor.Zombicide.UI.AsyncOperations;
using Selrolor.Zombicide.UI.Audio;
using Selrolor.Zombicide.UI.Weapons;
using Selrolor.Zombicide.UI.Weapons.Levels;
using Selrolor.Zombicide.UI.Buildings.Levels;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.UI.Camp;
using Selrolor.Zombicide.UI.Loading;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.Chapters;
using Selrolor.Zombicide.UI.PeriodicReward;
using Selrolor.Zombicide.UI.Purchases;
using Selrolor.Zombicide.UI.WarningPopup;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Player
{
    public static class OutGameUI
    {
        public const string CANVAS_ID = "ui_canvas";

        /// <summary>Builds the out-game user interface in the scene being built</summary>
        public static void Build()
        {
            var canvas = new GameObject("UICanvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.AddComponent<GraphicRaycaster>();
            var canvasBinding = canvas.AddComponent<ZenjectBinding>();
            canvasBinding.components = new Component[] { canvas.GetComponent<RectTransform>() };
            canvasBinding.identifier = CANVAS_ID;

            Child(canvas, "UIWindowsManager").AddComponent<UIWindowsManager>();
            Bound<UITradingCheckPopup>(canvas, "UITradingCheckPopup");
            Bound<UITutorialLayerManager>(canvas, "UITutorialLayer");
            var blocker = Bound<UIAsyncOperationBlocker>(canvas, "UIAsyncOperationBlocker");
            var blockerLayer = Child(blocker.gameObject, "Blocker", typeof(RectTransform));
            blockerLayer.SetActive(false);
            Set(blocker, "uiBloker", blockerLayer.transform);
            Child(canvas, "UIPurchaseShowPopupAction").AddComponent<UIPurchaseShowPopupAction>();

            var group = Child(canvas, "Windows");
            Set(group.AddComponent<UIWindowsGroup>(), "_windows", new UIWindowsGroup.WindowsReference[0]);

            // the camp's screen stays open under the popups without counting as an opened window (a dumb window)
            var camp = Window(group, UIWindowID.camp, startsAsOpen: true, isDumbWindow: true);
            Child(camp, "Chapters").AddComponent<UIChaptersListInstaller>();
            // the camp's upgrade buildings: the training ground levels up and ranks up the survivor installed in it
            var campManager = camp.AddComponent<UICampManager>();
            var trainingGround = Child(camp, "TrainingGround", typeof(RectTransform));
            Trade<UICharacterLevelTradePromisedAction>(trainingGround, "LevelUpButton", TradeOperation.Update);
            Trade<UICharacterRankUpdateTradePromisedAction>(trainingGround, "RankUpButton", TradeOperation.Update);
            Set(campManager, "_trainingGround", trainingGround.transform);
            Set(campManager, "_workshop", Child(camp, "Workshop", typeof(RectTransform)).transform);

            var newGame = Window(group, UIWindowID.new_game);
            var reset = Button(newGame, "ResetButton");
            reset.gameObject.AddComponent<UIResetMissionsProgressAction>();
            Wire(reset);
            CloseButton(newGame, UIWindowID.new_game);

            foreach (var id in new[] { UIWindowID.daily_rewards, UIWindowID.daily_rewards_trial })
            {
                var dailyRewards = Window(group, id);
                dailyRewards.AddComponent<UIPeriodicRewardInstaller>();
                CloseButton(dailyRewards, id);
            }

            var promopack = Window(group, UIWindowID.promopack);
            var buy = Button(promopack, "BuyButton");
            buy.gameObject.AddComponent<UIPurchasePromisedAction>();
            Wire(buy);
            CloseButton(promopack, UIWindowID.promopack);

            // the trading check: its part for a missing soft currency offers the exchange of gold for it
            var tradingCheck = Window(group, UIWindowID.traiding_check);
            var softCurrencyPart = Child(tradingCheck, "NotEnoughSoftCurrency", typeof(RectTransform));
            softCurrencyPart.SetActive(false);
            softCurrencyPart.AddComponent<UITradingCheckNotEnoughSoftCurrencyPart>();
            var exchange = Button(softCurrencyPart, "ExchangeButton");
            exchange.gameObject.AddComponent<UICurrencyExchangePromisedAction>();
            Wire(exchange);
            CloseButton(tradingCheck, UIWindowID.traiding_check);

            // a survivor's profile: its unlock (bought with the survivor's cards)
            // and its training button, which installs the survivor in the training ground
            var characterProfile = Window(group, UIWindowID.character_profile);
            Trade<UICharacterUnlockTradePromisedAction>(characterProfile, "UnlockButton", TradeOperation.Buy);
            var training = Button(characterProfile, "TrainingButton");
            training.gameObject.AddComponent<UICharacterLevelInstallInBuildingAction>();
            Wire(training);
            CloseButton(characterProfile, UIWindowID.character_profile);

            // a weapon's level up popup: installed with the weapon, its level handed to the trade
            var weaponLevelUp = Window(group, UIWindowID.weapon_level_up);
            weaponLevelUp.AddComponent<UIWeaponInstaller>();
            Trade<UIWeaponLevelTradePromisedAction>(weaponLevelUp, "LevelUpButton", TradeOperation.Update);
            CloseButton(weaponLevelUp, UIWindowID.weapon_level_up);

            // a weapon's scrap confirmation: installed with the weapon, its level sold
            var scrap = Window(group, UIWindowID.trading_scrap_weapon_confirm);
            scrap.AddComponent<UIWeaponInstaller>();
            Trade<UIWeaponLevelTradePromisedAction>(scrap, "ScrapButton", TradeOperation.Sell);
            CloseButton(scrap, UIWindowID.trading_scrap_weapon_confirm);

            // the achievements: an achievement's item with its claim button
            var achievements = Window(group, UIWindowID.achievements);
            var claim = Button(Child(achievements, "Achievement", typeof(RectTransform)), "ClaimButton");
            claim.gameObject.AddComponent<UIAchievementClaimRewardPromisedAction>();
            Wire(claim);
            CloseButton(achievements, UIWindowID.achievements);

            // the settings: the audio toggles, installed with the audio manager
            var settings = Window(group, UIWindowID.settings);
            settings.AddComponent<UIAudioInstaller>();
            var music = Button(settings, "MusicToggle");
            music.gameObject.AddComponent<UIAudioToggleMusicAction>();
            Child(music.gameObject, "On").AddComponent<UIAudioMusicAvailability>();
            Wire(music);
            var sounds = Button(settings, "SoundsToggle");
            sounds.gameObject.AddComponent<UIAudioToggleSoundsAction>();
            Wire(sounds);
            CloseButton(settings, UIWindowID.settings);

            // the notification of an achieved achievement group, above the windows
            var notification = Child(canvas, "UIAchievementNotification", typeof(RectTransform), typeof(CanvasGroup));
            var notificationController = notification.AddComponent<UIAchievementNotificationController>();
            Set(notificationController, "_hiddenPositionY", 200f);
            Set(notificationController, "_shownPositionY", 0f);

            // the loading screen: its slider follows the loading progress and the screen hides when the loading is done
            var loadingScreen = Child(canvas, "UILoadingScreen", typeof(RectTransform));
            var slider = Child(loadingScreen, "ProgressSlider", typeof(RectTransform)).AddComponent<Slider>();
            var counter = slider.gameObject.AddComponent<Selrolor.Zombicide.UI.Effects.UISliderCounterEffect>();
            Set(counter, "variant", Selrolor.Zombicide.UI.Effects.UICounterEffect.EffectVariant.FixedDuration);
            Set(counter, "duration", 0.5f);
            var progress = loadingScreen.AddComponent<UILoaderProgressController>();
            progress.OnComplete.AddListener(() => loadingScreen.SetActive(false));

            // the error screen: shown when the project restarter holds an error, its button restarts the project
            var errorScreen = Child(canvas, "UIProjectRestarterError", typeof(RectTransform));
            var errorPanel = Child(errorScreen, "Error", typeof(RectTransform));
            errorPanel.SetActive(false);
            var restart = Button(errorPanel, "RestartButton");
            restart.gameObject.AddComponent<RestartProjectPromisedAction>();
            Wire(restart);
            Set(errorScreen.AddComponent<UIProjectRestarterErrorTypeSwitch>(), "_variants", new[]
            {
                ErrorVariant(UIProjectRestarterErrorType.NoError, errorPanel, false),
                ErrorVariant(UIProjectRestarterErrorType.NoError, errorPanel, true, UISwitchCondition.NotEqual),
            });

            var warning = Window(group, UIWindowID.warning_bar, isFullScreen: false, isOverlay: true);
            Child(warning, "Text", typeof(RectTransform)).AddComponent<TMPro.TextMeshProUGUI>();
            Child(warning, "Text").AddComponent<UIWarningText>();
            CloseButton(warning, UIWindowID.warning_bar);
        }

        /// <summary>A window (inactive unless it starts open) with its id and settings</summary>
        private static GameObject Window(GameObject group, UIWindowID id, bool startsAsOpen = false, bool isFullScreen = true, bool isOverlay = false, bool isDumbWindow = false)
        {
            var window = Child(group, id.ToString(), typeof(RectTransform));
            window.SetActive(startsAsOpen);
            var component = window.AddComponent<UIWindowComponent>();
            Set(component, "_id", id);
            Set(component, "_settings", new UIWindowController.Settings
            {
                StartsAsOpen = startsAsOpen,
                IsFullScreen = isFullScreen,
                IsOverlay = isOverlay,
                IsDumbWindow = isDumbWindow,
            });
            return window;
        }

        /// <summary>A variant of the error switch setting the error panel active, as the prefab's persistent call does</summary>
        private static UIProjectRestarterErrorTypeSwitch.UIProjectRestarterErrorTypeSwitchVarian ErrorVariant(UIProjectRestarterErrorType value, GameObject panel, bool active, UISwitchCondition condition = UISwitchCondition.Equal)
        {
            var variant = new UIProjectRestarterErrorTypeSwitch.UIProjectRestarterErrorTypeSwitchVarian { value = value, condition = condition, onExecuted = new UnityEngine.Events.UnityEvent() };
            variant.onExecuted.AddListener(() => panel.SetActive(active));
            return variant;
        }

        /// <summary>A component on its own object with a ZenjectBinding that binds it, as the scene binds its services</summary>
        private static T Bound<T>(GameObject parent, string name) where T : Component
        {
            var owner = Child(parent, name);
            var component = owner.AddComponent<T>();
            owner.AddComponent<ZenjectBinding>().components = new Component[] { component };
            return component;
        }

        private static Button Button(GameObject parent, string name)
        {
            return Child(parent, name, typeof(RectTransform)).AddComponent<Button>();
        }

        /// <summary>A button executing a trade action set to its operation (regular mode)</summary>
        private static T Trade<T>(GameObject window, string name, TradeOperation operation) where T : Selrolor.Zombicide.UI.DB.Trading.UIDbTradePromisedAction
        {
            var button = Button(window, name);
            var action = button.gameObject.AddComponent<T>();
            Set(action, "tradeOperation", operation);
            Wire(button);
            return action;
        }

        private static void CloseButton(GameObject window, UIWindowID id)
        {
            var close = Button(window, "CloseButton");
            Set(close.gameObject.AddComponent<UICloseWindowAction>(), "_windowId", id);
            Wire(close);
        }

        /// <summary>The button's click executes the actions of its object, as the prefabs' persistent listeners do</summary>
        private static void Wire(Button button)
        {
            foreach (var action in button.GetComponents<BasicAction>())
            {
                button.onClick.AddListener(action.Execute);
            }
        }

        private static GameObject Child(GameObject parent, string name, params System.Type[] components)
        {
            Transform existing = parent.transform.Find(name);
            if (existing != null)
            {
                return existing.gameObject;
            }

            var child = new GameObject(name, components);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>Sets a serialized field, as the scene file would</summary>
        private static void Set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new System.MissingFieldException(target.GetType().Name, field);
        }
    }
}

// Stand-in for the Unity player, written for this project: the user interface that the OutGameScene file and the
// window prefabs would hold (there are none in this repository), built in code without art: the canvas, the
// UIWindowsManager with its group of windows (those the loading chain, its popups and the camp's buttons open), the services the
// actions inject (trading check popup, async operation blocker), the windows' installers and
// their buttons wired to the project's actions by persistent calls as the files wire them (Button.onClick -> action.Execute).
using System;
using System.Collections.Generic;
using System.Reflection;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Achievements;
using Selrolor.Zombicide.UI.AsyncOperations;
using Selrolor.Zombicide.UI.Audio;
using Selrolor.Zombicide.UI.Weapons;
using Selrolor.Zombicide.UI.Weapons.Levels;
using Selrolor.Zombicide.UI.Buildings.Levels;
using Selrolor.Zombicide.UI.Camp;
using Selrolor.Zombicide.UI.Characters;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.Chapters;
using Selrolor.Zombicide.UI.Scavenge;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Missions;
using Selrolor.Zombicide.UI.Team;
using Selrolor.Zombicide.UI.Gachas;
using Selrolor.Zombicide.UI.Gachas.Groups.Characters;
using Selrolor.Zombicide.UI.Gachas.Lists;
using Selrolor.Zombicide.UI.PeriodicReward;
using Selrolor.Zombicide.UI.Purchases;
using Selrolor.Zombicide.UI.Purchases.Lists;
using Selrolor.Zombicide.UI.Hospital;
using Selrolor.Zombicide.UI.Hospitals;
using Selrolor.Zombicide.UI.Lists;
using Selrolor.Zombicide.Services.AmplitudeSDK.Handlers;
using Selrolor.Zombicide.UI.WarningPopup;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI.Tutorial;
using Selrolor.Zombicide.UI.Tales;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Zenject;

using static Player.Scenes;

namespace Player
{
    public static class OutGameUI
    {
        public const string CANVAS_ID = "ui_canvas";
        public const string TUTORIAL_STEPS_OUT_GAME = "Tutorial/TutorialStepsOutGame";
        public const string CAMP_SETTINGS_TARGET = "camp_settings";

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
            // the tutorial layer: its overlay (an image shown while a step locks the screen)
            var tutorialLayer = Bound<UITutorialLayerManager>(canvas, "UITutorialLayer");
            var overlayImage = Child(tutorialLayer.gameObject, "Overlay", true).AddComponent<Image>();
            overlayImage.enabled = false;
            var overlay = overlayImage.gameObject.AddComponent<UITutorialLayerOverlay>();
            Set(overlay, "_image", overlayImage);
            Set(tutorialLayer, "_overlay", overlay);
            Runtime.RegisterResource(TUTORIAL_STEPS_OUT_GAME, BuildTutorialStepsOutGame());
            var blocker = Bound<UIAsyncOperationBlocker>(canvas, "UIAsyncOperationBlocker");
            var blockerLayer = Child(blocker.gameObject, "Blocker", true);
            blockerLayer.SetActive(false);
            Set(blocker, "uiBloker", blockerLayer.transform);
            Child(canvas, "UIPurchaseShowPopupAction").AddComponent<UIPurchaseShowPopupAction>();

            // the New Game+ popup over the camp, whose chapters its reset refreshes: a window prefab that the group references
            // without preloading it, so the manager loads it when it is opened, before it has taken the scene's windows
            var newGame = Window(Runtime.CreateAsset("NewGamePopup"), UIWindowID.new_game, isFullScreen: false);
            var reset = Button(newGame, "ResetButton");
            reset.gameObject.AddComponent<UIResetMissionsProgressAction>();
            Wire(reset);
            CloseButton(newGame, UIWindowID.new_game);
            var newGameReference = new UIWindowsGroup.WindowsReference();
            Set(newGameReference, "_windowPrefab", newGame.GetComponent<UIWindowComponent>());

            var group = Child(canvas, "Windows");
            Set(group.AddComponent<UIWindowsGroup>(), "_windows", new[] { newGameReference });

            // the camp's screen stays open under the popups without counting as an opened window (a dumb window)
            var camp = Window(group, UIWindowID.camp, startsAsOpen: true, isDumbWindow: true);
            // the chapter map: installed with the story chapters, an element a chapter whose button opens its missions
            var chapters = Child(camp, "Chapters", true);
            chapters.AddComponent<UIChaptersListInstaller>();
            var chapter = Child(chapters, "Chapter", true);
            var chapterButton = Button(chapter, "ChapterButton");
            chapterButton.gameObject.AddComponent<Selrolor.Zombicide.UI.Buildings.UIChapterOpenScreenAction>();
            Wire(chapterButton);
            Set(chapters.AddComponent<UIChaptersListController>(), "_elements", new List<UIChapterSelectionView> { chapter.AddComponent<UIChapterSelectionView>() });
            // the camp's buildings, each installed with its building by its id, whose button shows the building's profile
            foreach (var building in new[] { ConstantsBuildings.Building.city_hall, ConstantsBuildings.Building.hospital, ConstantsBuildings.Building.training_ground, ConstantsBuildings.Building.workshop, ConstantsBuildings.Building.farm })
            {
                var buildingObject = Child(camp, building.ToString(), true);
                Set(buildingObject.AddComponent<Selrolor.Zombicide.UI.Buildings.UIBuildingInstallerById>(), "building", building);
                var profileButton = Button(buildingObject, building + "Button");
                profileButton.gameObject.AddComponent<Selrolor.Zombicide.UI.Buildings.UIBuildingShowProfileAction>();
                Wire(profileButton);
            }
            // the camp's buttons opening its windows (the training ground is the survivor's profile, see there)
            var campManager = camp.AddComponent<UICampManager>();
            Set(campManager, "_workshop", Child(camp, "Workshop", true).transform);
            OpenButton(camp, "SurvivorsButton", UIWindowID.character_list);
            OpenButton(camp, "WorkshopButton", UIWindowID.weapon_inventory);
            OpenButton(camp, "HospitalButton", UIWindowID.hospital);
            OpenButton(camp, "GachasButton", UIWindowID.character_gacha_list);
            OpenButton(camp, "ScavengeButton", UIWindowID.scavenge_list);
            OpenButton(camp, "TalesButton", UIWindowID.tales_character_list);
            OpenButton(camp, "AchievementsButton", UIWindowID.achievements);
            // the camp's settings button, a target of the tutorial
            var campSettings = OpenButton(camp, "SettingsButton", UIWindowID.settings);
            Set(campSettings.gameObject.AddComponent<UITutorialTargetStatic>(), "id", CAMP_SETTINGS_TARGET);

            // the currency bar and the player bar, over the camp and its windows
            var currencyBar = Window(group, UIWindowID.currency_bar, startsAsOpen: true, isFullScreen: false, isDumbWindow: true, ignoreClosing: true);
            foreach (var currency in new[] { ConstantsCurrencies.Currency.money, ConstantsCurrencies.Currency.gold, ConstantsCurrencies.Currency.food, ConstantsCurrencies.Currency.gachas })
            {
                var currencyCounter = Child(currencyBar, currency.ToString(), true);
                Set(currencyCounter.AddComponent<Selrolor.Zombicide.UI.Currencies.UICurrencyInstallerById>(), "currency", currency);
                var count = Child(currencyCounter, "Count", true);
                count.AddComponent<UIFormatedText>();
                var counterEffect = count.AddComponent<Selrolor.Zombicide.UI.Effects.UITextCounterEffect>();
                Set(counterEffect, "variant", Selrolor.Zombicide.UI.Effects.UICounterEffect.EffectVariant.FixedDuration);
                Set(counterEffect, "duration", 0.5f);
                count.AddComponent<Selrolor.Zombicide.UI.Currencies.UICurrencyCount>();
            }
            var playerBar = Window(group, UIWindowID.player_bar, startsAsOpen: true, isFullScreen: false, isDumbWindow: true, ignoreClosing: true);
            playerBar.AddComponent<Selrolor.Zombicide.UI.Players.UIPlayerInstallerByBackend>();
            var playerName = Child(playerBar, "Name", true);
            Set(playerName.AddComponent<Selrolor.Zombicide.UI.Players.UIPlayerName>(), "uiText", playerName.AddComponent<Text>());

            foreach (var id in new[] { UIWindowID.daily_rewards, UIWindowID.daily_rewards_trial })
            {
                var dailyRewards = Window(group, id);
                dailyRewards.AddComponent<UIPeriodicRewardInstaller>();
                // the day just claimed: its collect button, the popup's only button and its back key's, frees its reward, which the loading chain kept blocked
                var currentDay = Child(dailyRewards, "CurrentDay", true);
                currentDay.AddComponent<UIPeriodicRewardCurrentDayInstaller>();
                var collect = Button(currentDay, "CollectButton");
                collect.gameObject.AddComponent<UIRewardBlockInInventoryAction>();
                collect.gameObject.AddComponent<UIOverridingBackButton>();
                Set(collect.gameObject.AddComponent<UICloseWindowAction>(), "_windowId", id);
                Wire(collect);
            }

            var promopack = Window(group, UIWindowID.promopack);
            var buy = Button(promopack, "BuyButton");
            buy.gameObject.AddComponent<UIPurchasePromisedAction>();
            Wire(buy);
            CloseButton(promopack, UIWindowID.promopack);

            // the trading check: its part for a missing soft currency shows the amount missing and its gold price, offers the
            // exchange of gold for it, then resumes the trade
            var tradingCheck = Window(group, UIWindowID.traiding_check);
            var softCurrencyPart = Child(tradingCheck, "NotEnoughSoftCurrency", true);
            softCurrencyPart.SetActive(false);
            var part = softCurrencyPart.AddComponent<UITradingCheckNotEnoughSoftCurrencyPart>();
            Child(softCurrencyPart, "Missing", true).AddComponent<Text>().gameObject.AddComponent<UICurrencyExchangeMissingValue>();
            Child(softCurrencyPart, "Cost", true).AddComponent<Text>().gameObject.AddComponent<UICurrencyExchangeCost>();
            var exchange = Button(softCurrencyPart, "ExchangeButton");
            var exchangeAction = exchange.gameObject.AddComponent<UICurrencyExchangePromisedAction>();
            Wire(exchange);
            var closeCheck = softCurrencyPart.AddComponent<UICloseWindowAction>();
            Set(closeCheck, "_windowId", UIWindowID.traiding_check);
            Runtime.AddPersistentListener(exchangeAction.OnResolvedEvent, closeCheck, nameof(closeCheck.Execute));
            Runtime.AddPersistentListener(exchangeAction.OnResolvedEvent, part, nameof(part.RestoreBreakedPromisedAction));
            CloseButton(tradingCheck, UIWindowID.traiding_check);

            // the survivors: those held shown until the All button shows them all; an item a survivor, or a bundle bought in the store
            var characterList = Window(group, UIWindowID.character_list);
            characterList.AddComponent<UICharacterListPopupInstaller>();
            var charactersList = Child(characterList, "List", true);
            var charactersController = charactersList.AddComponent<UICharacterListController>();
            var showAll = Button(characterList, "AllButton");
            Runtime.AddPersistentListener(showAll.onClick, charactersController, nameof(charactersController.ShowAllCharacters));
            var characterItem = Runtime.CreateAsset("CharacterItem");
            characterItem.AddComponent<Selrolor.Zombicide.UI.Characters._UICharacterListItemInstaller>();
            var isCharacter = characterItem.AddComponent<UICharacterAvailability>();
            var itemTexts = Child(characterItem, "Survivor", true);
            itemTexts.AddComponent<_UICharacterInstaller>();
            CharacterTexts(itemTexts, typeof(UICharacterName), typeof(UICharacterNickname));
            var showProfile = Button(characterItem, "SelectButton");
            showProfile.gameObject.AddComponent<UICharacterLevelInstallInBuildingAction>();
            Set(showProfile.gameObject.AddComponent<UIOpenWindowAction>(), "_windowId", UIWindowID.character_profile);
            Wire(showProfile);
            var buyBundle = Button(characterItem, "BuyBundleButton");
            buyBundle.gameObject.AddComponent<UIPurchaseBundleAction>();
            Wire(buyBundle);
            Shows(isCharacter, showProfile.gameObject);
            Shows(isCharacter, buyBundle.gameObject, whenAvailable: false);
            ListView(charactersList, charactersController, characterItem);
            CloseButton(characterList, UIWindowID.character_list);

            // a survivor's profile, the camp's training ground: its unlock (with the survivor's cards), or for a survivor held its level up, rank up and hands
            var characterProfile = Window(group, UIWindowID.character_profile);
            characterProfile.AddComponent<Selrolor.Zombicide.UI.Characters._UICharacterInstaller>();
            CharacterTexts(characterProfile, typeof(UICharacterName), typeof(UICharacterNickname), typeof(UICharacterDescription), typeof(UICharacterQuote));
            var features = Child(characterProfile, "Features", true);
            var words = new UICharacterFeature[2];
            for (int i = 0; i < words.Length; i++)
            {
                var feature = Child(features, "Feature" + i, true);
                feature.AddComponent<Text>();
                feature.AddComponent<CanvasGroup>();
                words[i] = feature.AddComponent<UICharacterFeature>();
            }
            Set(features.AddComponent<UICharacterFeatureWordCloud>(), "_features", words);
            Set(campManager, "_trainingGround", characterProfile.transform);
            var unlockStatus = Child(characterProfile, "Unlock", true).AddComponent<UICharacterUnlockTradeStatus>();
            Set(unlockStatus, "varints", ShownWhen(typeof(UICharacterUnlockTradeStatus).GetNestedType("Varian", BindingFlags.NonPublic), TradeStatus.Available,
                Trade<UICharacterUnlockTradePromisedAction>(unlockStatus.gameObject, "UnlockButton", TradeOperation.Buy).gameObject));
            var held = Child(characterProfile, "Held", true);
            var training = Child(held, "Training", true);
            Shows(held.AddComponent<Selrolor.Zombicide.UI.Characters.UICharacterIsInInventory>(), training);
            var levelStatus = Child(training, "LevelUp", true).AddComponent<UICharacterLevelTradeStatusSwitch>();
            Set(levelStatus, "tradeOperation", TradeOperation.Update);
            Set(levelStatus, "variants", ShownWhen(typeof(UIDbTradeStatusSwitchVariant), TradeStatus.Available,
                Trade<UICharacterLevelTradePromisedAction>(levelStatus.gameObject, "LevelUpButton", TradeOperation.Update).gameObject));
            var rank = Child(training, "RankUp", true);
            Shows(rank.AddComponent<Selrolor.Zombicide.UI.Characters.Ranks.UICharacterRankUpdateAvialability>(),
                Trade<UICharacterRankUpdateTradePromisedAction>(rank, "RankUpButton", TradeOperation.Update).gameObject);
            foreach (var hand in new[] { Hand.Left, Hand.Right })
            {
                var handSlot = Button(training, hand + "HandButton");
                Set(handSlot.gameObject.AddComponent<UICharacterShowWeaponSelectionAction>(), "hand", hand);
                Wire(handSlot);
            }
            CloseButton(characterProfile, UIWindowID.character_profile);

            // a weapon's level up popup: installed with the weapon, its level handed to the trade (shown while available)
            var weaponLevelUp = Window(group, UIWindowID.weapon_level_up);
            weaponLevelUp.AddComponent<UIWeaponInstaller>();
            WeaponLevelTrade(weaponLevelUp, "LevelUpButton", TradeOperation.Update);
            CloseButton(weaponLevelUp, UIWindowID.weapon_level_up);

            // a survivor's weapon selection for a hand: selecting an item puts the weapon in the hand (the selection's command)
            var weaponSelection = Window(group, UIWindowID.character_weapon_selection);
            weaponSelection.AddComponent<UIWeaponsInventoryListInstaller>();
            var selection = weaponSelection.AddComponent<UIWeaponSelection>();
            Set(selection, "onElementSelect", Child(weaponSelection, "Command").AddComponent<UICharacterProfileWeaponSelectionCommand>());
            var weaponItem = Runtime.CreateAsset("WeaponItem");
            var weaponSelect = Button(weaponItem, "SelectButton");
            weaponSelect.gameObject.AddComponent<UIListItemSelectAction>();
            Wire(weaponSelect);
            ListView(Child(weaponSelection, "List", true), selection, weaponItem);
            CloseButton(weaponSelection, UIWindowID.character_weapon_selection);

            // the weapons inventory: selecting an item opens the weapon's profile, whose buttons open its level up and scrap popups
            var weaponInventory = Window(group, UIWindowID.weapon_inventory);
            weaponInventory.AddComponent<UIWeaponsInventoryListInstaller>();
            var inventoryList = Child(weaponInventory, "List", true);
            ListView(inventoryList, inventoryList.AddComponent<UIWeaponsInventoryListController>(), weaponItem);
            CloseButton(weaponInventory, UIWindowID.weapon_inventory);
            var weaponProfile = Window(group, UIWindowID.weapon_profile);
            var openLevelUp = Button(weaponProfile, "LevelUpButton");
            openLevelUp.gameObject.AddComponent<UIWeaponOpenLevelUpPopupAction>();
            Wire(openLevelUp);
            var openScrap = Button(weaponProfile, "ScrapButton");
            openScrap.gameObject.AddComponent<UIWeaponOpenScrapPopupAction>();
            Wire(openScrap);
            CloseButton(weaponProfile, UIWindowID.weapon_profile);

            // a weapon's scrap confirmation: installed with the weapon, its level sold (shown while available), closed once sold
            var scrap = Window(group, UIWindowID.trading_scrap_weapon_confirm);
            scrap.AddComponent<UIWeaponInstaller>();
            WeaponLevelTrade(scrap, "ScrapButton", TradeOperation.Sell);
            var closeScrap = scrap.AddComponent<UICloseWindowAction>();
            Set(closeScrap, "_windowId", UIWindowID.trading_scrap_weapon_confirm);
            Runtime.AddPersistentListener(scrap.GetComponentInChildren<UIWeaponLevelTradePromisedAction>(true).OnResolvedEvent, closeScrap, nameof(closeScrap.Execute));
            CloseButton(scrap, UIWindowID.trading_scrap_weapon_confirm);

            // the gachas: installed with the gachas, an item a gacha whose button buys it (regular), then opens its rewards
            var gachas = Window(group, UIWindowID.character_gacha_list);
            gachas.AddComponent<UICharactersGachasListInstaller>();
            var gachaItem = Runtime.CreateAsset("GachaItem");
            var gachaBuy = Trade<UIGachaBuyTradePromisedAction>(gachaItem, "OpenButton", TradeOperation.Buy);
            var gachaOpen = gachaBuy.gameObject.AddComponent<UICharactersGachaRewardsOpenAction>();
            Runtime.AddPersistentListener(gachaBuy.OnResolvedEvent, gachaOpen, nameof(gachaOpen.Execute));
            var gachasList = Child(gachas, "List", true);
            ListView(gachasList, gachasList.AddComponent<UIGachasListController>(), gachaItem);
            CloseButton(gachas, UIWindowID.character_gacha_list);

            // a gacha's rewards: installed with the gacha and opened by the gacha list's item, which sets the trade (the open action
            // asks for it) when its own trade has resolved, so that opening it installs the rewards of that trade and lays out
            // a card (blank) a reward in one row (the sum up keeps them when the installer's first Start clears its data)
            var gachaReward = Window(group, UIWindowID.character_gacha_reward);
            gachaReward.AddComponent<UIGachaBuyTradePromisedAction>();
            var gachaRewards = gachaReward.AddComponent<UICharactersGachaRewardsInstaller>();
            Runtime.AddPersistentListener(Events(gachaReward).OnOpen, gachaRewards, nameof(gachaRewards.Refresh));
            var sumUp = Child(gachaReward, "SumUp", true).AddComponent<UICharactersGachaOpenRewardsSumUpEffect>();
            Set(sumUp, "uiRewardPrefab", Child(Runtime.CreateAsset("GachaRewardCard"), "GachaRewardCard", true).transform);
            var rewardSlots = Array.CreateInstance(typeof(UICharactersGachaOpenRewardsSumUpEffect).GetNestedType("UIRewardSlots", BindingFlags.NonPublic), 1);
            var rewardSlot = rewardSlots.GetValue(0);
            Set(rewardSlot, "Count", 1);
            Set(rewardSlot, "Rows", new[] { Child(sumUp.gameObject, "Row", true).GetComponent<RectTransform>() });
            rewardSlots.SetValue(rewardSlot, 0);
            Set(sumUp, "uiRewardSlots", rewardSlots);
            Runtime.AddPersistentListener(Events(gachaReward).OnOpen, sumUp, nameof(sumUp.Execute));
            CloseButton(gachaReward, UIWindowID.character_gacha_reward);

            // a building's profile (its installer hands the building's level down): its refill collects the production, its level up buys the next level
            var buildingProfile = Window(group, UIWindowID.building_profile);
            buildingProfile.AddComponent<Selrolor.Zombicide.UI.Buildings.UIBuildingInstaller>();
            var refill = Button(buildingProfile, "RefillButton");
            refill.gameObject.AddComponent<Selrolor.Zombicide.UI.Buildings.Refilling.UIBuildingRefillPromisedAction>();
            Wire(refill);
            var buildingLevelStatus = Child(buildingProfile, "LevelUp", true).AddComponent<UIDbTradeStatusSwitch<IBackendBuildingLevel>>();
            Set(buildingLevelStatus, "tradeOperation", TradeOperation.Update);
            Set(buildingLevelStatus, "variants", ShownWhen(typeof(UIDbTradeStatusSwitchVariant), TradeStatus.Available,
                Trade<UIDbTradePromisedAction<IBackendBuildingLevel>>(buildingLevelStatus.gameObject, "LevelUpButton", TradeOperation.Update).gameObject));
            CloseButton(buildingProfile, UIWindowID.building_profile);

            // a chapter's missions: its next mission not passed, whose button shows the mission's profile
            var missionList = Window(group, UIWindowID.mission_list);
            var nextMission = Child(missionList, "NextMission", true);
            nextMission.AddComponent<UIChapterNextMissionInstaller>();
            var missionButton = Button(nextMission, "MissionButton");
            missionButton.gameObject.AddComponent<UIMissionsShowPopupAction>();
            Wire(missionButton);
            CloseButton(missionList, UIWindowID.mission_list);

            // a mission's profile: its team button defines the mission's team and shows the team selection
            var missionProfile = Window(group, UIWindowID.mission_profile);
            TeamButton(missionProfile);
            CloseButton(missionProfile, UIWindowID.mission_profile);

            // the team selection: its start, shown when the team is ready for the mission, loads its board
            var teamSelection = Window(group, UIWindowID.mission_team_selection);
            var ready = Child(teamSelection, "Ready", true);
            var start = Button(ready, "Start");
            start.gameObject.AddComponent<UIMissionLoadBoardAction>();
            Wire(start);
            var readyToStart = ready.AddComponent<UITeamReadyToStartAvailability>();
            Shows(readyToStart, start.gameObject);
            // the member selected in the team's list, installed in its replace action; a survivor selected in the survivors'
            // list replaces it, and a replace made saves the team (the replace action's persistent call)
            var selected = Child(teamSelection, "Selected", true);
            var replace = selected.AddComponent<UITeamReplaceCharacterAction>();
            var onReplaced = new UnityEngine.Events.UnityEvent();
            var updateMembers = selected.AddComponent<UITeamUpdateMembersPromiseAction>();
            Runtime.AddPersistentListener(onReplaced, updateMembers, nameof(BasicAction.Execute));
            Set(replace, "OnReplaceAvailiableAction", onReplaced);
            // the team's list (an item a member, marked when selected) and the survivors' list (an item a playable survivor);
            // their items' root shows the survivor, which the lists' controllers read
            var memberItem = Runtime.CreateAsset("TeamMemberItem");
            memberItem.AddComponent<Selrolor.Zombicide.UI.Characters._UICharacterInstaller>();
            var memberSelect = Button(memberItem, "SelectButton");
            memberSelect.gameObject.AddComponent<UIListItemSelectAction>();
            Wire(memberSelect);
            Child(memberItem, "SelectedMark", true).AddComponent<UITeamIsSelectedAvailability>();
            // the team's list and its start are refreshed when the window opens and when the team is saved
            var teamView = Child(teamSelection, "Team", true);
            var teamViewInstaller = teamView.AddComponent<UITeamViewInstaller>();
            Runtime.AddPersistentListener(Events(teamSelection).OnOpen, teamViewInstaller, nameof(teamViewInstaller.Refresh));
            Runtime.AddPersistentListener(Events(teamSelection).OnOpen, readyToStart, nameof(readyToStart.Refresh));
            Runtime.AddPersistentListener(updateMembers.OnResolvedEvent, teamViewInstaller, nameof(teamViewInstaller.Refresh));
            Runtime.AddPersistentListener(updateMembers.OnResolvedEvent, readyToStart, nameof(readyToStart.Refresh));
            var teamList = Child(teamView, "List", true);
            var teamController = teamList.AddComponent<UITeamViewListController>();
            Set(teamController, "_teamSelection", selected.transform);
            ListView(teamList, teamController, memberItem);
            var survivorItem = Runtime.CreateAsset("SurvivorItem");
            survivorItem.AddComponent<Selrolor.Zombicide.UI.Characters._UICharacterInstaller>();
            var survivorSelect = Button(survivorItem, "SelectButton");
            survivorSelect.gameObject.AddComponent<UIListItemSelectAction>();
            Wire(survivorSelect);
            var survivors = Child(teamSelection, "Survivors", true);
            survivors.AddComponent<UITeamSelectionInstaller>();
            var survivorsList = Child(survivors, "List", true);
            var survivorsController = survivorsList.AddComponent<UITeamSelectionListController>();
            Set(survivorsController, "_replaceCharactersAction", replace);
            ListView(survivorsList, survivorsController, survivorItem);
            CloseButton(teamSelection, UIWindowID.mission_team_selection);

            // the scavenge missions: installed with the scavenge, a button a difficulty
            var scavenge = Window(group, UIWindowID.scavenge_list);
            scavenge.AddComponent<UIScavengeInstaller>();
            foreach (var difficulty in new[] { ConstantsDifficulties.Difficulty.normal, ConstantsDifficulties.Difficulty.hard, ConstantsDifficulties.Difficulty.nightmare })
            {
                var difficultyButton = Button(scavenge, difficulty + "Button");
                Set(difficultyButton.gameObject.AddComponent<UIScavengeSetDifficultyAction>(), "_difficulty", difficulty);
                Wire(difficultyButton);
            }
            // its current mission, whose team button is the mission profile's, and its skip (a buy) shown while available
            var scavengeMission = Child(scavenge, "Mission", true);
            scavengeMission.AddComponent<UIScavengeMissionInstaller>();
            TeamButton(scavengeMission);
            var skipStatus = Child(scavenge, "Skip", true).AddComponent<UIScavengeBuyableStatusSwitch>();
            Set(skipStatus, "tradeOperation", TradeOperation.Buy);
            Set(skipStatus, "variants", ShownWhen(typeof(UIDbTradeStatusSwitchVariant), TradeStatus.Available,
                Trade<UIScavengeBuyableSkipMissionAction>(skipStatus.gameObject, "SkipButton", TradeOperation.Buy).gameObject));
            CloseButton(scavenge, UIWindowID.scavenge_list);

            // the achievements: an item a group, injected when instantiated (its views read the achievements manager)
            var achievements = Window(group, UIWindowID.achievements);
            achievements.AddComponent<UIAchievementsGroupsListInstaller>();
            var achievementItem = Runtime.CreateAsset("AchievementItem");
            achievementItem.AddComponent<ZenAutoInjecter>();
            achievementItem.AddComponent<UIAchievementGroupInstaller>();
            var progressText = Child(achievementItem, "Progress", true).AddComponent<UIFormatedText>();
            progressText.format = "{0}/{1}";
            Set(progressText.gameObject.AddComponent<UIAchievementProgressText>(), "uiText", progressText);
            var toClaim = Child(achievementItem, "Claim", true);
            var claim = Button(toClaim, "ClaimButton");
            claim.gameObject.AddComponent<UIAchievementClaimRewardPromisedAction>();
            Wire(claim);
            Shows(toClaim.AddComponent<UIAchievementToClaimAvailability>(), claim.gameObject);
            var achievementsList = Child(achievements, "List", true);
            ListView(achievementsList, achievementsList.AddComponent<UIAchievementsGroupsListController>(), achievementItem);
            CloseButton(achievements, UIWindowID.achievements);

            // the survivors' tales: installed with the tales, an item a survivor's tale whose button opens its missions
            var tales = Window(group, UIWindowID.tales_character_list);
            tales.AddComponent<UITalesCharacterListPopupInstaller>();
            var taleItem = Runtime.CreateAsset("TaleItem");
            var openTale = Button(taleItem, "OpenButton");
            openTale.gameObject.AddComponent<UITalesOpenMissionListAction>();
            Wire(openTale);
            var talesList = Child(tales, "List", true);
            ListView(talesList, talesList.AddComponent<UITalesCharacterListController>(), taleItem);
            CloseButton(tales, UIWindowID.tales_character_list);
            CloseButton(Window(group, UIWindowID.tales_mission_list), UIWindowID.tales_mission_list);

            // the hospital: its instant heal for all the patients, and an item a patient (in a slot or waiting) with its own
            var hospital = Window(group, UIWindowID.hospital);
            hospital.AddComponent<UIHospitalInstallerByBackend>();
            var instantHeal = Child(hospital, "InstantHeal", true);
            instantHeal.AddComponent<UIHospitalInstantHealInstaller>();
            Trade<UIHospitalInstantHealTradePromisedAction>(instantHeal, "InstantHealButton", TradeOperation.Buy);
            var patientItem = Runtime.CreateAsset("PatientItem");
            Trade<UIHospitalInstantHealTradePromisedAction>(patientItem, "HealButton", TradeOperation.Buy);
            var slots = Child(hospital, "Slots", true);
            var slotsList = Child(slots, "List", true);
            Set(slots.AddComponent<UIHospitalSlotsInstaller>(), "_listView", ListView(slotsList, slotsList.AddComponent<UIHospitalSlotsListController>(), patientItem));
            var waiting = Child(hospital, "WaitingPatients", true);
            var waitingList = Child(waiting, "List", true);
            Set(waiting.AddComponent<UIHospitalWaitingPatientsInstaller>(), "_listView", ListView(waitingList, waitingList.AddComponent<UIHospitalWaitingPatientsListController>(), patientItem));
            CloseButton(hospital, UIWindowID.hospital);

            // the shop, opened by the camp's shop button, its shop events handler bound for it
            var shopButton = Button(camp, "ShopButton");
            shopButton.gameObject.AddComponent<UIPurchasesListOpenAction>();
            Wire(shopButton);
            var shop = Window(group, UIWindowID.shop);
            shop.AddComponent<ZenjectBinding>().components = new Component[] { shop.AddComponent<AmplitudeShopEventsHandler>() };
            shop.AddComponent<UIPurchasesListInstaller>();
            var purchasesList = Child(shop, "List", true);
            var purchaseItem = Runtime.CreateAsset("PurchaseItem");
            purchaseItem.AddComponent<UIPurchaseInstaller>();
            var purchaseBuy = Button(purchaseItem, "BuyButton");
            purchaseBuy.gameObject.AddComponent<UIPurchasePromisedAction>();
            Wire(purchaseBuy);
            Set(purchasesList.AddComponent<UIPurchasesList>(), "uiListItemSlot", new InstantiationSlot { prefab = purchaseItem.transform, parent = purchasesList.transform });
            CloseButton(shop, UIWindowID.shop);

            // the settings: the audio toggles, installed with the audio manager, and the support
            var settings = Window(group, UIWindowID.settings);
            settings.AddComponent<UIAudioInstaller>();
            var music = Button(settings, "MusicToggle");
            music.gameObject.AddComponent<UIAudioToggleMusicAction>();
            Child(music.gameObject, "On").AddComponent<UIAudioMusicAvailability>();
            Wire(music);
            var sounds = Button(settings, "SoundsToggle");
            sounds.gameObject.AddComponent<UIAudioToggleSoundsAction>();
            Wire(sounds);
            // the support: the e-mail to the support team and Helpshift's FAQs
            var support = Button(settings, "SupportButton");
            support.gameObject.AddComponent<Selrolor.Zombicide.Support.SupportSendEmailAction>();
            Wire(support);
            var faq = Button(settings, "FaqButton");
            var helpshift = faq.gameObject.AddComponent<Selrolor.Zombicide.Services.HelpshiftSDK.HelpshiftManager>();
            Runtime.AddPersistentListener(faq.onClick, helpshift, nameof(helpshift.ShowFAQs));
            // the credits, and the wipe of all saved data once confirmed (the project then restarts)
            OpenButton(settings, "CreditsButton", UIWindowID.credits);
            OpenButton(settings, "ResetDataButton", UIWindowID.confirm_reset_data);
            CloseButton(settings, UIWindowID.settings);
            var credits = Window(group, UIWindowID.credits);
            Set(credits.AddComponent<UICreditsController>(), "content", Child(credits, "Content", true).GetComponent<RectTransform>());
            CloseButton(credits, UIWindowID.credits);
            var resetData = Window(group, UIWindowID.confirm_reset_data, isFullScreen: false);
            var confirmReset = Button(resetData, "ConfirmButton");
            confirmReset.gameObject.AddComponent<Selrolor.Zombicide.Backend.UI.ClearAllBackendDataAction>();
            Wire(confirmReset);
            CloseButton(resetData, UIWindowID.confirm_reset_data);

            // the notification of an achieved achievement group, above the windows
            var notification = Child(canvas, "UIAchievementNotification", true);
            notification.AddComponent<CanvasGroup>();
            var notificationController = notification.AddComponent<UIAchievementNotificationController>();
            Set(notificationController, "_hiddenPositionY", 200f);
            Set(notificationController, "_shownPositionY", 0f);

            LoadingScreens(canvas);

            var warning = Window(group, UIWindowID.warning_bar, isFullScreen: false, isOverlay: true);
            var warningText = Child(warning, "Text", true);
            warningText.AddComponent<TMPro.TextMeshProUGUI>();
            warningText.AddComponent<UIWarningText>();
            CloseButton(warning, UIWindowID.warning_bar);

            // the PlayReal rewards popup: its collect button receives the rewards of the PlayReal account's connection
            var playReal = Window(group, UIWindowID.playreal_reward, isFullScreen: false);
            var collectRewards = Button(playReal, "CollectButton");
            collectRewards.gameObject.AddComponent<Selrolor.Zombicide.UI.PlayRealSDK.UIPlayRealRewardsCollectAction>();
            Wire(collectRewards);
            CloseButton(playReal, UIWindowID.playreal_reward);
        }

        private static GameObject Window(GameObject group, UIWindowID id, bool startsAsOpen = false, bool isFullScreen = true, bool isOverlay = false, bool isDumbWindow = false, bool ignoreClosing = false)
        {
            var window = Child(group, id.ToString(), true);
            window.SetActive(startsAsOpen);
            var component = window.AddComponent<UIWindowComponent>();
            Set(component, "_id", id);
            Set(component, "_settings", new UIWindowController.Settings
            {
                StartsAsOpen = startsAsOpen,
                IsFullScreen = isFullScreen,
                IsOverlay = isOverlay,
                IsDumbWindow = isDumbWindow,
                IgnoreClosing = ignoreClosing,
            });
            return window;
        }

        // The camp tutorial (a TutorialStepsSetter prefab): once the chapter's last mission is passed, the screen is locked until the camp's settings button is clicked
        private static GameObject BuildTutorialStepsOutGame()
        {
            var asset = Runtime.CreateAsset("TutorialStepsOutGame");
            var stepObject = Child(asset, "CampSettingsStep");
            var step = stepObject.AddComponent<UITutorialStep>();
            Set(step, "id", "tu_camp_settings");
            step.enableTrigger = TutorialTrigger.custom_trigger;
            var chapterFinished = stepObject.AddComponent<UITutorialCustomTriggerMissionFinished>();
            Set(chapterFinished, "missionId", "ms_story_1_1_2");
            step.enableCustomTrigger = chapterFinished;
            step.disableTrigger = TutorialTrigger.target_ui_clicked;
            step.uiTargetID = CAMP_SETTINGS_TARGET;
            Set(asset.AddComponent<TutorialStepsSetter>(), "_tutorialSteps", new[] { step });
            return asset;
        }

        private static UIWindowController.Events Events(GameObject window)
        {
            return (UIWindowController.Events)typeof(UIWindowComponent).GetField("_events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window.GetComponent<UIWindowComponent>());
        }

        private static Button Button(GameObject parent, string name)
        {
            return Child(parent, name, true).AddComponent<Button>();
        }

        // one template, named after its item
        private static UIListView ListView(GameObject list, MonoBehaviour source, GameObject item)
        {
            var view = list.AddComponent<UIListView>();
            Set(view, "source", source);
            Set(view, "templates", new[] { new UIListViewItemTemplate { Name = item.name, Parent = list.transform, Prefab = item.transform } });
            return view;
        }

        private static T Trade<T>(GameObject window, string name, TradeOperation operation) where T : Selrolor.Zombicide.UI.DB.Trading.UIDbTradePromisedAction
        {
            var button = Button(window, name);
            var action = button.gameObject.AddComponent<T>();
            Set(action, "tradeOperation", operation);
            Wire(button);
            return action;
        }

        // defines the installed mission's team and shows the team selection
        private static void TeamButton(GameObject parent)
        {
            var team = Button(parent, "TeamButton");
            team.gameObject.AddComponent<UIMissionDefineTeamAction>();
            team.gameObject.AddComponent<UIMissionShowTeamSelectionAction>();
            Wire(team);
        }

        private static Button OpenButton(GameObject parent, string name, UIWindowID id)
        {
            var button = Button(parent, name);
            Set(button.gameObject.AddComponent<UIOpenWindowAction>(), "_windowId", id);
            Wire(button);
            return button;
        }

        private static void WeaponLevelTrade(GameObject window, string name, TradeOperation operation)
        {
            var status = Child(window, name + "Status", true).AddComponent<UIWeaponLevelTradeStatusSwitch>();
            Set(status, "tradeOperation", operation);
            Set(status, "variants", ShownWhen(typeof(UIDbTradeStatusSwitchVariant), TradeStatus.Available, Trade<UIWeaponLevelTradePromisedAction>(status.gameObject, name, operation).gameObject));
        }

        // As a prefab sets a switch's variants: the object shown on that value, hidden otherwise
        private static Array ShownWhen(Type variantType, object value, GameObject shown)
        {
            var variants = Array.CreateInstance(variantType, 2);
            for (var i = 0; i < variants.Length; i++)
            {
                var variant = Activator.CreateInstance(variantType);
                var onExecuted = new UnityEngine.Events.UnityEvent();
                Runtime.AddPersistentListener(onExecuted, shown, nameof(GameObject.SetActive), i == 0);
                Set(variant, "value", value);
                Set(variant, "condition", i == 0 ? UISwitchCondition.Equal : UISwitchCondition.NotEqual);
                Set(variant, "onExecuted", onExecuted);
                variants.SetValue(variant, i);
            }
            return variants;
        }

        private static void Shows(Component availability, GameObject shown, bool whenAvailable = true)
        {
            foreach (var (field, active) in new[] { ("onAvailable", whenAvailable), ("onUnavailable", !whenAvailable) })
            {
                Runtime.AddPersistentListener((UnityEngine.Events.UnityEvent)Field(availability.GetType(), field).GetValue(availability), shown, nameof(GameObject.SetActive), active);
            }
        }

        // a survivor's texts, each view on its own text
        private static void CharacterTexts(GameObject parent, params Type[] views)
        {
            foreach (var view in views)
            {
                Child(parent, view.Name, true).AddComponent<Text>().gameObject.AddComponent(view);
            }
        }

        private static void CloseButton(GameObject window, UIWindowID id)
        {
            var close = Button(window, "CloseButton");
            Set(close.gameObject.AddComponent<UICloseWindowAction>(), "_windowId", id);
            Wire(close);
        }

        // As the scene and prefabs wire their buttons (persistent calls)
        private static void Wire(Button button)
        {
            foreach (var action in button.GetComponents<BasicAction>())
            {
                Runtime.AddPersistentListener(button.onClick, action, nameof(action.Execute));
            }
        }
    }
}

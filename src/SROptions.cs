#if (UNITY_EDITOR || ENABLE_CONSOLE)
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Chapters;
using Selrolor.Zombicide.UI.Chapters.Helpers;
using RSG;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

public class SROptions
{
    public enum Language { english, french, italian, german, spanish, portuguese };

    #region Internal

    public event SROptionsPropertyChanged PropertyChanged;

    // we need keep SROptions singleton, to allow runtime modifications
    private static readonly SROptions _current = new SROptions();
    public static SROptions Current
    {
        get { return _current; }
    }

    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, propertyName);
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }

    #endregion

    #region task 1053305

    /*
     * Set of extra param sto adjust neigobour/important algorithm
     */
    [Category("Camera"), SROptions.Sort(1)]
    public float CharacterWeight
    {
        get
        {
            return ZoneImportanceData.CharacterImportance;
        }
        set
        {
            ZoneImportanceData.CharacterImportance = value;
        }
    }

    [Category("Camera"), SROptions.Sort(2)]
    public float ZombieWeight
    {
        get
        {
            return ZoneImportanceData.ZombieImportance;
        }
        set
        {
            ZoneImportanceData.ZombieImportance = value;
        }
    }

    [Category("Camera"), SROptions.Sort(3)]
    public float BestNeighbourWeight
    {
        get
        {
            return ZoneImportanceCalculator.BestNeigbourImportanceFactor;
        }
        set
        {
            ZoneImportanceCalculator.BestNeigbourImportanceFactor = value;
        }
    }

    [Category("Camera"), SROptions.Sort(4)]
    public float AllNeighboursWeight
    {
        get
        {
            return ZoneImportanceCalculator.AllNeighboursImportanceFactor;
        }
        set
        {
            ZoneImportanceCalculator.AllNeighboursImportanceFactor = value;
        }
    }
    #endregion
    #region Exec commands

	[Category("General"), SROptions.Sort(1)]
	public void RestartGame()
	{
		ProjectRestarter.RequestRestart();
	}
	#endregion

	#region  Game Shortcuts

	[Category("In-game"), SROptions.Sort(1)]
    public void InstantWin()
    {
        var gameController = BoardGameController.Instance;
        if (gameController == null) return;
        if (gameController.MissionManager.MissionStatus != MissionStatus.OnGoing) return;

        gameController.MissionManager.MissionStatus = MissionStatus.Succseed;
        gameController.GameOver();
    }

    [Category("In-game"), SROptions.Sort(2)]
    public void NextObjective()
    {
        var gameController = BoardGameController.Instance;
        if (gameController == null || gameController.MissionManager == null || gameController.MissionManager.CurrentGoal == null) return;

        gameController.MissionManager.CurrentGoal.CompleteGoal();
    }
    #endregion

    #region Language section

    [Category("Language"), SROptions.Sort(1)]
    public Language LanguageName { get; set; }

    [Category("Language"), SROptions.Sort(3)]
    public void ChangeLanguage()
    {
        PlayerPrefs.SetString("overriden_language", LanguageName.ToString());
        Application.Quit();
    }

    #endregion

    #region New game +

    [Category("New Game +"), SROptions.Sort(2)]
    public void StartNewGamePlus()
    {
        Promise.Resolved()
            .ThenAll(() => BackendManager.Instance.Data.Chapters.GetAllMissions().Select(m => m.ResetMission()))
            .Done(r =>
            {
                RefreshCamp();
                NewGamePlusHelpers.MarkNewGamePopupAsNotShown();
            });
    }

    [Category("New Game +"), SROptions.Sort(3)]
    public void CompleteAllMissions()
    {
        Promise.Resolved()
            .ThenAll(() => BackendManager.Instance.Data.Chapters.GetAllMissions().Select(m => m.CompleteMission()))
            .Done(r => RefreshCamp());
    }

    [Category("New Game +"), SROptions.Sort(4)]
    public void CompleteAllButLastMissions()
    {
        Promise.Resolved()
            .ThenAll(() =>
            {
                var missions = BackendManager.Instance.Data.Chapters.GetAllMissions();
                var lastMissionId = missions.Last().Id;
                return missions.Select(m => m.Id == lastMissionId ? m.ResetMission() : m.CompleteMission());
            })
            .Done(r => RefreshCamp());
    }

    [Category("New Game +"), SROptions.Sort(5)]
    public void CompleteNextMission()
    {
        foreach (var mission in BackendManager.Instance.Data.Chapters.GetAllMissions())
        {
            if (mission.IsMissionPassed)
                continue;
            Promise.Resolved()
                .Then(() => mission.CompleteMission())
                .Done(r => RefreshCamp());
            break;
        }
    }

    private void RefreshCamp()
    {
        var campWindow = UIWindowsManager.Instance != null ? UIWindowsManager.Instance.GetWindow(UIWindowID.camp) : null;
        if (campWindow != null)
        {
            var installer = campWindow.GetComponentInChildren<UIChaptersListInstaller>();
            installer.Refresh();
        }
    }

    #endregion
    #region Characters

    [Category("Characters"), SROptions.Sort(2)]
    public Selrolor.Zombicide.Constants.ConstantsCharacters.Character Character { get; set; }

    [Category("Characters"), SROptions.Sort(3)]
    public void AddSingleCharacter()
    {
        BackendCharacterHelper.UnlockCharacter(
            Character,
            AmplitudeContentUnlockReason.Cheat,
			unlockedBytAd: false
		);
    }

    #endregion

    #region Outgame bonuses

    [Category("Out-game"), SROptions.Sort(1)]
    public uint FoodAmount { get; set; } = 100000;

    [Category("Out-game"), SROptions.Sort(2)]
    public void AddFood()
    {
        var backend = BackendManager.Instance;
        if (backend == null || backend.Data.Inventory == null || backend.Data.Inventory.DirectModification == null) return;

        backend.Data.Inventory.DirectModification.AddToInventory(new Dictionary<string, uint>
        {
            { ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.food), FoodAmount },
            { ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.money), FoodAmount },
            { ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gachas), FoodAmount }
        }).Done();
    }

    #endregion

    #region Weapon from inventory

    [Category("Weapons"), SROptions.Sort(11)]
    public string WeaponLabel { get; set; }

    [Category("Weapons"), SROptions.Sort(12)]
    public void AddWeapon()
    {
        var backend = BackendManager.Instance;
        if (backend == null ||
            backend.Data.Inventory == null ||
            backend.Data.Inventory.Resources == null ||
            backend.Data.Inventory.DirectModification == null) return;

        backend.Data.Inventory
            .DirectModification.AddToInventory(WeaponLabel, 1)
            .Then(r => backend.Data.Weapons.GetWeaponsFromInventoryOperation(r))
            .Done(r =>
            {
                var firstWeapon = r.FirstOrDefault();
                if (firstWeapon != null)
                    Debug.Log($"[Console] Adding weapon {{{WeaponLabel}}} succeeded with weapon Id {firstWeapon}");
                else
                    Debug.LogWarning($"[Console] Adding weapon {{{WeaponLabel}}} succeeded but weapon not found in inventory operation");
            }, e => { Debug.LogError($"[Console] Adding weapon {{{WeaponLabel}}} failed with Error = {e}"); });
    }

    #endregion

    #region Test options

    [Category("Parameters")]
    public void DisabledMissionsProgressRestrictions()
    {
        Parameters.DisabledMissionsProgressRestrictions = true;
    }

    [Category("Parameters")]
    public void DisabledTutorial()
    {
        Parameters.DisabledTutorial = true;
    }

    [Category("Parameters")]
    public void OverrideCharactersProgress()
    {
        Parameters.OverrideCharactersProgress = true;
    }

    #endregion
}
#endif

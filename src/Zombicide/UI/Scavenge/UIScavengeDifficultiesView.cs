/*
 * Turns the bound scavenge state into three per-difficulty records, one each for normal, hard and
 * nightmare, and installs each record under its own holder. A record holds the difficulty, whether
 * it is locked, whether it is the current selection and the building level it requires.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Scavenge
{
    public class UIScavengeDifficultiesView : UIView<IBackendScavenge>
    {
        #region Serialized fields

        [SerializeField] private Transform _normalHolder;
        [SerializeField] private Transform _hardHolder;
        [SerializeField] private Transform _nightmareHolder;

        #endregion

        #region Overrides of UIView
        public override void Refresh()
        {
            if(Data == null)
            {
                return;
            }
            InstallDifficultyData(ConstantsDifficulties.Difficulty.normal, _normalHolder);
            InstallDifficultyData(ConstantsDifficulties.Difficulty.hard, _hardHolder);
            InstallDifficultyData(ConstantsDifficulties.Difficulty.nightmare, _nightmareHolder);
        }

        #endregion

        #region Private methods

        private void InstallDifficultyData(ConstantsDifficulties.Difficulty difficulty, Transform target)
        {
            // A new record is built on every refresh, so the children always get values read at
            // that refresh and never share a record between holders.
            var data = new UIScavengeDifficultyData();
            data.Difficulty = difficulty;
            data.IsLocked = !Data.IsDifficultyAvaliable(difficulty);
            data.IsSelected = (difficulty == Data.Difficulty);
            data.RequiredBuildingLevel = Data.GetRequiredBuildingLevel(difficulty);

            InstallInChildren(target, data);
        }

        #endregion
    }
}

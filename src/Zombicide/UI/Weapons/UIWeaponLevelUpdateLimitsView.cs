/*
 * Fills a fixed list of marker objects with one entry for each level step of an updatable weapon
 * level's range. Each entry is marked passed, current or locked, and the markers left over are
 * hidden.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
namespace Selrolor.Zombicide.UI.Weapons
{
    public class UIWeaponLevelUpdateLimitsView : UIView<IWeaponLevel>
    {
        [SerializeField] GameObject[] _limitElements = null;

        public override void Refresh()
        {
            if (Data == null)
                return;

            IWeaponLevelUpdatable updatableLevel = Data as IWeaponLevelUpdatable;
            // A null level or a level that is not updatable returns early and leaves the markers
            // as they were.
            if (updatableLevel == null)
                return;

            int minLimitNums = updatableLevel.UpdateRange.FirstLevel;
            int maxLimitNums = updatableLevel.UpdateRange.LastLevel;
            int currLimitNums = Data.Number;

            // A range from level 1 to level 5 gives 4 markers, numbered 2 to 5.
            int limitCount = maxLimitNums - minLimitNums;
            for (int i = 0; i < limitCount; i++)
            {
                // Steps past the end of the array, and empty slots, are skipped; no new markers
                // are created for them.
                if (_limitElements.Length <= i || null == _limitElements[i])
                    continue;

                UIWeaponLevelUpdateLimitData limitData;
                {
                    limitData = new UIWeaponLevelUpdateLimitData();
                    int number = i + minLimitNums + 1;
                    limitData.Number = number;
                    // Marker n stands for the step out of level n-1. With current level 3, marker
                    // 4 is current, markers 2 and 3 are passed, and marker 5 is locked.
                    if (number - 1 == currLimitNums)
                    {
                        limitData.State = UIWeaponLevelUpdateLimitData.LimitState.current;
                    }
                    else if (number - 1 < currLimitNums)
                    {
                        limitData.State = UIWeaponLevelUpdateLimitData.LimitState.passed;
                    }
                    else
                    {
                        limitData.State = UIWeaponLevelUpdateLimitData.LimitState.locked;
                    }
                }

                _limitElements[i].SetActive(true);
                UIContainer<UIWeaponLevelUpdateLimitData>.InstallInChildren(_limitElements[i], limitData);
            }

            // Markers past the range are deactivated, so a shorter range on a later refresh leaves
            // no stale markers visible.
            for (int i = limitCount; i < _limitElements.Length; i++)
            {
                _limitElements[i].SetActive(false);
            }
        }
    }
}

/*
 * Lays out a gacha's rewards in rows, one at a time, after the action runs. It picks the slot
 * layout with the largest Count that the reward count still reaches. It then spreads the rewards
 * evenly over that layout's rows, giving the remainder to the first rows, and centers each row
 * horizontally at the prefab's width. Each instance gets the reward, plus a record that bundles
 * the reward with its gacha and statistic. Its stack effect is then fired. An optional real-time
 * delay separates the items.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public class UICharactersGachaOpenRewardsSumUpEffect : UIAction<UICharactersGachaRewardsWithStatistic>
	{
        [SerializeField]
        private float uiDelay;
        [SerializeField]
        private RectTransform uiRewardPrefab;
        [SerializeField]
        private UIRewardSlots[] uiRewardSlots;

        private IEnumerator EffectCoroutine(UICharactersGachaRewardsWithStatistic data)
        {
            // Example: layouts with Count 1, 5 and 10 and 7 rewards are tried in the order 10, 5,
            // 1, and 5 is the first that 7 reaches. If none qualifies, FirstOrDefault gives the
            // default struct with null Rows, and the next check ends the effect.
            var uiRewardSlot = uiRewardSlots.OrderByDescending(rs => rs.Count).FirstOrDefault(rs => data.Rewards.Count >= rs.Count);
            if (uiRewardSlot.Rows == null || uiRewardSlot.Rows.Length == 0)
            {
                yield break;
            }

            // Example: 7 rewards over 3 rows give 2 per row with 1 extra, so the rows hold 3, 2
            // and 2.
            var itemsInRowCount = data.Rewards.Count / uiRewardSlot.Rows.Length;
            var extraItemsCount = data.Rewards.Count % uiRewardSlot.Rows.Length;

            var itemsSizeX = uiRewardPrefab.sizeDelta.x;

            var k = 0;
            // k is the index of the next reward across all rows, so stopping at the reward count
            // keeps rows beyond the last reward empty.
            for (var i = 0; i < uiRewardSlot.Rows.Length && k < data.Rewards.Count; i++)
            {
                var currentRowItemsCount = itemsInRowCount;
                if (extraItemsCount > 0)
                {
                    currentRowItemsCount++;
                    extraItemsCount--;
                }

                var currentRowParent = uiRewardSlot.Rows[i];
                // Centers the row on its parent's origin: 3 items of width 100 start at
                // (1-3)/2*100 = -100, giving x = -100, 0 and 100.
                var currentItemPostionX = ((1 - currentRowItemsCount) / 2f) * itemsSizeX;

                for (var j = 0; j < currentRowItemsCount && k < data.Rewards.Count; j++)
                {
                    InstantiationSlot instSlot = new InstantiationSlot
                    {
                        prefab = uiRewardPrefab,
                        parent = currentRowParent
                    };

                    var uiRewardInstance = instSlot.Instantiate();
                    // A failed instantiation still advances k and the x position, so that reward's
                    // spot is left blank.
                    if (uiRewardInstance != null)
                    {
                        uiRewardInstance.localPosition = new Vector3(currentItemPostionX, 0, 0);
                        var resultData = new UICharactersGachaRewardWithStatistic
                        {
                            Gacha = data.Gacha,
                            Reward = data.Rewards[k],
                            Statistic = data.Statistic
                        };

                        // Both the bare reward and the combined record are installed, so children
                        // typed for either one receive data.
                        UIContainer<BackendInventoryChange>.InstallInChildren(uiRewardInstance, resultData.Reward);
                        UIContainer<UICharactersGachaRewardWithStatistic>.InstallInChildren(uiRewardInstance, resultData);

                        var stackEffect = uiRewardInstance.GetComponent<UICharactersGachaOpenRewardsStackEffectOnNextStepBegin>();
                        if (stackEffect != null)
                        {
                            stackEffect.Execute();
                        }
                    }

                    k++;
                    currentItemPostionX += itemsSizeX;

                    if (uiDelay > 0)
                    {
                        // Real-time waiting keeps the pacing independent of Time.timeScale.
                        yield return new WaitForSecondsRealtime(uiDelay);
                    }
                }
            }
        }

        /// <summary>
        /// Stops with a warning when the rewards, the prefab or the layouts are missing, so the
        /// coroutine can assume all of them exist.
        /// </summary>
        protected override void Execution()
        {
            if (Data.Rewards == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("Data"), this);
                return;
            }

            if (uiRewardPrefab == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiRewardPrefab"), this);
                return;
            }

            if (uiRewardSlots == null || uiRewardSlots.Length == 0)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiRewardSlots"), this);
                return;
            }
            StartCoroutine(EffectCoroutine(Data));
        }

        /// <summary>
        /// One layout choice: Count is the smallest number of rewards that selects it, and Rows are
        /// the parents that receive each row's items.
        /// </summary>
        [System.Serializable]
        private struct UIRewardSlots
        {
            public int Count;
            public RectTransform[] Rows;
        }
    }
}

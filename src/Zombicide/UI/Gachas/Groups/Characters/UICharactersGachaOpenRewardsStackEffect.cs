/*
 * Steps through a gacha's inventory rewards one at a time, each Execution showing the next reward
 * in a fresh instance from a slot. The previous instance either runs its own end-step event or is
 * destroyed, and the new one gets the reward and statistic installed into its children before its
 * begin-step event runs. Install resets the run; the first Execution after it fires onBegin, every
 * call fires onNext, and the call that runs past the last reward fires onEnd.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{

    using Selrolor.Zombicide.Types;

    public sealed class UICharactersGachaOpenRewardsStackEffect : UIAction<UICharactersGachaRewardsWithStatistic>
    {
        /// <summary>
        /// True while a reward is showing; it is false again once the enumerator is exhausted, so
        /// the following Execution starts over from the first reward.
        /// </summary>
        bool isStarted = false;
        int rewardsRemainingCount = 0;

        [SerializeField]
        private UnityEvent onBegin = null;
        [SerializeField]
        private UnityEvent onEnd = null;
        [SerializeField]
        private UnityEvent onNext = null;

        private Transform uiRewardInstance = null;
        [SerializeField]
        private GameObject uiRewardsRemainingCountPart = null;
        [SerializeField]
        private Text uiRewardsRemainingCountText = null;
        [SerializeField]
        private InstantiationSlot uiRewardSlot = null;

        protected override void Execution()
        {
            // Without a reward list the step is skipped entirely and no events fire.
            if (null == Data.Rewards)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("Data"), this);
                return;
            }

            if (isStarted == false)
            {
                onBegin.Invoke();

                rewardsRemainingCount = Data.Rewards.Count;

                rewardsEnumerator = Data.Rewards.GetEnumerator();
            }

            // An outgoing instance with an end-step event is left to that event instead of being
            // destroyed here.
            if (null != uiRewardInstance)
            {
                var uiRewardEffectOnNextStepEnd = uiRewardInstance.GetComponent<UICharactersGachaOpenRewardsStackEffectOnNextStepEnd>();
                if (null != uiRewardEffectOnNextStepEnd)
                {
                    uiRewardEffectOnNextStepEnd.Execute();
                }
                else
                {
                    Destroy(uiRewardInstance.gameObject);
                }
                uiRewardInstance = null;
            }

            // The count drops on every step, so the number shown beside each reward is how many
            // come after it: with 3 rewards it shows 2, 1, then 0, which hides the remaining-count
            // part.
            isStarted = rewardsEnumerator.MoveNext();
            rewardsRemainingCount -= 1;
            if (true == isStarted)
            {
                uiRewardInstance = uiRewardSlot.Instantiate();
            }

            if (null != uiRewardsRemainingCountPart)
            {
                uiRewardsRemainingCountPart.SetActive(0 != rewardsRemainingCount);
            }
            if (null != uiRewardsRemainingCountText)
            {
                uiRewardsRemainingCountText.Format(rewardsRemainingCount);
            }

            if (null != uiRewardInstance)
            {
                var rewardWithStatistict = new UICharactersGachaRewardWithStatistic
                {
                    Gacha = Data.Gacha,
                    Reward = rewardsEnumerator.Current,
                    Statistic = Data.Statistic
                };
                // Both the bare inventory change and the wrapped reward with gacha and statistic
                // go into the new instance's children, so views of either type have data before
                // the begin-step event runs.
                UIContainer<Backend.Inventories.BackendInventoryChange>.InstallInChildren(uiRewardInstance, rewardWithStatistict.Reward);
                UIContainer<UICharactersGachaRewardWithStatistic>.InstallInChildren(uiRewardInstance, rewardWithStatistict);

                var uiRewardEffectOnNextStepBegin = uiRewardInstance.GetComponent<UICharactersGachaOpenRewardsStackEffectOnNextStepBegin>();
                if (null != uiRewardEffectOnNextStepBegin)
                {
                    uiRewardEffectOnNextStepBegin.Execute();
                }
            }

            onNext.Invoke();

            // Past the last reward the enumerator is dropped and onEnd fires, after onNext has
            // already fired for this step.
            if (false == isStarted)
            {
                rewardsEnumerator = null;
                onEnd.Invoke();
            }
        }
        private System.Collections.Generic.IEnumerator<Backend.Inventories.BackendInventoryChange> rewardsEnumerator = null;
        /// <summary>
        /// Resets to an unstarted run: any showing instance is destroyed outright, without its
        /// end-step event, and the full reward count is shown; a null reward list counts as zero.
        /// </summary>
        public override void Install(UICharactersGachaRewardsWithStatistic value)
        {
            base.Install(value);

            if (null != uiRewardInstance)
            {
                Destroy(uiRewardInstance.gameObject);
                uiRewardInstance = null;
            }

            rewardsRemainingCount = (null != Data.Rewards) ? Data.Rewards.Count : 0;

            rewardsEnumerator = null;
            isStarted = false;

            if (null != uiRewardsRemainingCountText)
            {
                uiRewardsRemainingCountText.Format(rewardsRemainingCount);
            }
        }

    }
}

/*
 * Plays a fly-to-top-bar effect for a currency reward. It spawns copies of a prefab at this
 * component's position and tweens each one into the matching currency icon of the injected top
 * bar. Installing a currency count rewraps it as an IId count. Installing a step records the
 * pass's RewardsMaxCount, which scales how many copies play. Execution starts a coroutine that
 * validates its inputs, finds the target icon, and spawns copies spaced by uiEffecDelay real-time
 * seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Currencies;
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.Missions;
using Zenject;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardRefillEffect : UIAction<BackendItemCount<IId>>, IUIContainer<BackendItemCount<ICurrency>>, IUIContainer<UIMissionPassStep>, IUIContainer
    {
        [SerializeField]
        private Transform uiEffecPrefab;
        [SerializeField]
        [Inject(Id = "top_bar")]
        private List<UICurrencyIcon> uiTobBarCurrenciesIcons;
        [SerializeField]
        private float uiEffecDelay = 0.1f;
        [SerializeField]
        private float uiEffecDuration = 1f;
        /// <summary>
        /// The fraction of the maximum reward count that one spawned copy stands for.
        /// </summary>
        [SerializeField]
        [Range(0, 1)]
        private float uiEffecRate = 0.1f;

        /// <summary>
        /// Stays 0 until a step is installed, and 0 means exactly one copy plays.
        /// </summary>
        private int uiEffecMaxCount;
        
        void IUIContainer<BackendItemCount<ICurrency>>.Install(BackendItemCount<ICurrency> value)
        {
            Install(new BackendItemCount<IId>() { Item = value.Item, Count = value.Count });
        }
        
        void IUIContainer<UIMissionPassStep>.Install(UIMissionPassStep value)
        {
            // A step without a mission resets the maximum to 0.
            uiEffecMaxCount = value.Mission != null ? value.Mission.GetMissionPassTransactionState().RewardsMaxCount : 0;
        }
        
        protected override void Execution()
        {
            StartCoroutine(ExecutionCoroutine());
        }
        
        private IEnumerator ExecutionCoroutine()
        {
            // Weapons and empty rewards produce no effect.
            if (Data.Item == null || !(Data.Item is ICurrency))
            {
                yield break;
            }

            if (uiEffecPrefab == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg(nameof(uiEffecPrefab)), this);
                yield break;
            }

            if (uiTobBarCurrenciesIcons == null || uiTobBarCurrenciesIcons.Count == 0)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg(nameof(uiTobBarCurrenciesIcons)), this);
                yield break;
            }

            // The catalog currency is looked up so it can be matched against each icon's Data by
            // reference.
            var currency = BackendCatalogHelpers.GetItemSafely(
                Singleton<BackendManager>.Instance.Data.Currencies,
                Data.Item.Id);

            if (currency == null)
            {
                Debug.LogWarning($"[UI] Refillable currency for '{Data.Item.Id}' was not found", this);
                yield break;
            }

            UICurrencyIcon uiTargetCurrencyIcon = null;
            for (int i = 0; i < uiTobBarCurrenciesIcons.Count; i++)
            {
                var uiCurrencyIcon = uiTobBarCurrenciesIcons[i];

                if (currency == uiCurrencyIcon.Data)
                {
                    uiTargetCurrencyIcon = uiCurrencyIcon;
                    break;
                }
            }

            if (uiTargetCurrencyIcon == null)
            {
                Debug.LogWarning($"[UI] Target position for '{Data.Item.Id}' in top bar was not found", this);
                yield break;
            }

            // For example, with a max of 100 and a rate of 0.1, each copy stands for about 10
            // units, so a count of 35 gives ceil(3.5) = 4 copies. A count of 0 gives no copies.
            int effectsCount = uiEffecMaxCount > 0 ? Mathf.CeilToInt(Data.Count / (uiEffecMaxCount * uiEffecRate)) : 1;
            for (int i = 0; i < effectsCount; i++)
            {
                ExecutionEffect(uiTargetCurrencyIcon);
                // WaitForSecondsRealtime ignores Time.timeScale, so the spacing holds even when
                // the game is paused.
                yield return new WaitForSecondsRealtime(uiEffecDelay);
            }
        }

        private void ExecutionEffect(UICurrencyIcon uiTargetCurrencyIcon)
        {
            var uiEffecInstance = Instantiate(uiEffecPrefab);
            UIContainer<ICurrency>.InstallInChildren(uiEffecInstance, uiTargetCurrencyIcon.Data);

            // The start is this component's world position converted into the icon's rect space
            // through RectTransformHelpers. The end is the icon rect's centre in local space, or
            // the local origin for a non-RectTransform icon.
            var uiEffecInstanceStartPosition = transform.position;
            var uiEffecInstanceEndPosition = uiTargetCurrencyIcon.transform is RectTransform
                ? (Vector3) ((RectTransform) uiTargetCurrencyIcon.transform).rect.center
                : Vector3.zero;

            // Parenting happens after instantiation with worldPositionStays false, and the start
            // position is set afterwards.
            uiEffecInstance.SetParent(uiTargetCurrencyIcon.transform, false);
            uiEffecInstance.position = RectTransformHelpers.TransformPoint(uiEffecInstanceStartPosition, 
                transform as RectTransform, uiTargetCurrencyIcon.transform as RectTransform);

            // Each copy destroys itself when its tween completes.
            uiEffecInstance.DOLocalMove(uiEffecInstanceEndPosition, uiEffecDuration)
                .OnComplete(() =>
                {
                    Destroy(uiEffecInstance.gameObject);
                });
        }
    }
}

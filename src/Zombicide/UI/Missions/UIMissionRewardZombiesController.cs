/*
 * Lays out zombie reward cards and the reward cards already opened for a mission's pass
 * transaction. On install it loads up to ten zombie sprites from an asset bundle. It then puts a
 * zombie card on each front position that still has a reward to give, and rebuilds previously
 * opened rewards in the cards holder. Each zombie card carries a UIMissionRewardZombiesItem
 * pointing back here, so the request action can call RequestNewZombieCard to clear that slot and,
 * after a delay, deal a fresh card while rewards remain.
 */
using System.Collections.Generic;
using DG.Tweening;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionRewardZombiesController : UIView<IBackendMission>
	{
		private const string ZOMBIES_IMAGES_ASSET_PATH = "bundle://ui-reward-gfx/{0}";
		private const string ZOMBIE_IMAGE_ASSET_NAME_FORMAT = "zombie{0}";
		/// <summary>
		/// Inclusive range of sprite indices tried on install; 1 to 10 means at most ten sprites,
		/// and fewer if some do not load.
		/// </summary>
		private const int ZOMBIE_IMAGES_MIN_NUMBER = 1;
		private const int ZOMBIE_IMAGES_MAX_NUMBER = 10;

		/// <summary>
		/// Slots for zombie cards; a slot's array index is the ZombieIndex its item later passes
		/// back to RequestNewZombieCard.
		/// </summary>
		[SerializeField]
		private GameObject[]
		_zombieFrontPositions;

		public GameObject[] ZombieFrontPositions
		{
			get { return _zombieFrontPositions; }
		}

		/// <summary>
		/// Parent for restored reward cards, also handed to every zombie item as its CardsHolder.
		/// </summary>
		[SerializeField]
		private Transform _cardsHolder;
		[SerializeField]
		private GameObject _zombieCardPrefab;
		public GameObject ZombieCardPrefab
		{
			get
			{
				return _zombieCardPrefab;
			}
		}


		[SerializeField]
		private GameObject _rewardCardPrefab;

		/// <summary>
		/// Fraction by which a new card starts shrunk and pulled toward this view before sliding
		/// in; 0.2 starts it at 80% scale and 20% of the way over.
		/// </summary>
		[SerializeField]
		private float _slideInPerspectiveFactor = 0.2f;
		/// <summary>
		/// Seconds between clearing a slot and dealing its replacement card.
		/// </summary>
		[SerializeField]
		private float _zombieCreationDelay = 0.2f;
		/// <summary>
		/// Duration in seconds of the slide, scale and fade tweens of a new zombie card.
		/// </summary>
		[SerializeField]
		private float _zombieSlideInDuration = 0.5f;

		/// <summary>
		/// Every sprite loaded on install; the pool below is refilled from this list.
		/// </summary>
		private List<Sprite> _zombiesImages;

		/// <summary>
		/// Sprites not yet handed out in the current round; GetRandomZombieImage removes one per
		/// call and refills the list when it is empty.
		/// </summary>
		private List<Sprite> _zombiesImagesToUse;


		protected override void OnInstall(IBackendMission value)
		{
			base.OnInstall(value);

			if (null == value)
			{
				return;
			}

			// Sprites that fail to load are skipped, so this list may hold fewer than ten entries.
			_zombiesImages = new List<Sprite>();
			for (int zombieImageIndex = ZOMBIE_IMAGES_MIN_NUMBER; zombieImageIndex <= ZOMBIE_IMAGES_MAX_NUMBER; zombieImageIndex++)
			{
				Sprite sprite = AssetBundleHelpers.LoadAsset<Sprite>(string.Format(ZOMBIES_IMAGES_ASSET_PATH, string.Format(ZOMBIE_IMAGE_ASSET_NAME_FORMAT, zombieImageIndex)));
				if (sprite != null)
				{
					_zombiesImages.Add(sprite);
				}
			}

			// Returning here also skips RestorePreviousRewards, so without the prefab neither
			// zombie cards nor earlier rewards are shown.
			if (null == _zombieCardPrefab)
			{
				Debug.LogError("Missing zombie card reference");
				return;
			}

			BackendMissionPassTransactionState missionPassTransactionState = Data.GetMissionPassTransactionState();

			// Deals only as many cards as rewards remain: with 2 rewards left and 3 positions,
			// positions 0 and 1 get cards and position 2 stays empty.
			int zombieFrontPositionsNumber = System.Math.Min(missionPassTransactionState.RemainRewardsCount, _zombieFrontPositions.Length);
			for (int frontPositionIndex = 0; frontPositionIndex < zombieFrontPositionsNumber; frontPositionIndex++)
			{
				GameObject go = _zombieFrontPositions[frontPositionIndex];
				if (null == go)
				{
					Debug.LogWarning("Missing zombie front position holder");
					continue;
				}

				UIMissionRewardZombiesItem newItem = new UIMissionRewardZombiesItem
				{
					CardsHolder = _cardsHolder,
					Mission = Data,
					ZombieController = this,
					ZombieIndex = frontPositionIndex
				};

				// The card is created under the slot before the install below, so the new card's
				// views are among the children that receive the item.
				CreateZombieCard(go);

				UIContainer<UIMissionRewardZombiesItem>.InstallInChildren(go, newItem);


			}

			RestorePreviousRewards();
		}

		/// <summary>
		/// Rebuilds one card per entry in RewardsOpenings, marked as restored, and installs both
		/// the pass step and its rarity into it.
		/// </summary>
		private void RestorePreviousRewards()
		{
			BackendMissionPassTransactionState missionPassTransactionState = Data.GetMissionPassTransactionState();
			// Indexes RewardsRarities with the same index, so it needs at least as many entries as
			// RewardsOpenings.
			for (int index = 0; index < missionPassTransactionState.RewardsOpenings.Count; index++)
			{
				UIMissionPassStep target = new UIMissionPassStep
				{
					CardsHolder = _cardsHolder,
					IsRestored = true,
					Mission = Data,
					RarityItem = missionPassTransactionState.RewardsRarities[index],
					RewardIndex = index,
				};

				// Restored cards sit under the cards holder rather than a zombie slot, so
				// GetNumberOfOtherZombiesLeft does not count them.
				GameObject rewardCardObject = Instantiate(_rewardCardPrefab, _cardsHolder);
				UIContainer<UIMissionPassStep>.InstallInChildren(rewardCardObject.transform, target);
				UIContainer<Backend.Types.IRarity>.InstallInChildren(rewardCardObject.transform, target.RarityItem.Rarity);
			}
		}

		/// <summary>
		/// Called from a zombie card's action: clears that slot, then deals a new card after the
		/// delay unless the other occupied slots already cover the remaining rewards.
		/// </summary>
		public void RequestNewZombieCard(int zombieIndex)
		{
			var zombiePosition = _zombieFrontPositions[zombieIndex];

			RemoveZombiesFrom(zombiePosition);

			// With 2 rewards left and 2 other slots still holding cards, 2 <= 2, so this slot
			// stays empty; with 3 left it is refilled.
			if (Data.GetMissionPassTransactionState().RemainRewardsCount <= GetNumberOfOtherZombiesLeft(zombiePosition))
			{
				return;
			}

			var newItem = new UIMissionRewardZombiesItem
			{
				CardsHolder = _cardsHolder,
				Mission = Data,
				ZombieController = this,
				ZombieIndex = zombieIndex
			};

			// The item is built now but installed inside the delayed call, right after its card is
			// created, in the same order as on install.
			DOVirtual.DelayedCall(_zombieCreationDelay, () =>
			{
				CreateZombieCard(zombiePosition);

				UIContainer<UIMissionRewardZombiesItem>.InstallInChildren(zombiePosition, newItem);
			});

		}

		/// <summary>
		/// Draws without repeats by picking a random remaining sprite and removing it; once the
		/// pool is empty it refills from all loaded sprites, so ten sprites give ten distinct
		/// images per round.
		/// </summary>
		public Sprite GetRandomZombieImage()
		{
			if (_zombiesImagesToUse == null || _zombiesImagesToUse.Count <= 0)
			{
				_zombiesImagesToUse = new List<Sprite>(_zombiesImages);
			}
			// Unity's integer Random.Range excludes its upper bound, so the index always falls
			// inside the list.
			int randomIndex = Random.Range(0, _zombiesImagesToUse.Count);
			Sprite zombieSprite = _zombiesImagesToUse[randomIndex];
			_zombiesImagesToUse.RemoveAt(randomIndex);
			return zombieSprite;
		}

		/// <summary>
		/// Creates a card under the holder, then tweens it from a shrunk, offset start to the
		/// holder's origin at full size, fading it in when it has a CanvasGroup.
		/// </summary>
		private void CreateZombieCard(GameObject holder)
		{
			GameObject newZombieCard = Instantiate(_zombieCardPrefab, holder.transform);
			newZombieCard.transform.localScale = Vector3.one * (1 - _slideInPerspectiveFactor);
			newZombieCard.transform.localPosition = Vector3.zero;
			// Shifts the card a factor-sized share of the way from the slot toward this view's
			// world position; at 0.2 it starts one fifth of that distance over.
			newZombieCard.transform.position += (transform.position - newZombieCard.transform.position) * _slideInPerspectiveFactor;

			// Both tweens end at the local origin and unit scale, undoing the offset and shrink
			// applied above.
			newZombieCard.transform.DOLocalMove(Vector3.zero, _zombieSlideInDuration);
			newZombieCard.transform.DOScale(Vector3.one, _zombieSlideInDuration);

			CanvasGroup canvasGroup = newZombieCard.GetComponent<CanvasGroup>();
			Animator cardAnimator = newZombieCard.GetComponent<Animator>();

			// Without a CanvasGroup there is no fade, and the card is visible and clickable for
			// the whole slide.
			if (null != canvasGroup)
			{
				if (null != cardAnimator)
				{
					// The animator stays off and raycasts stay blocked until the fade completes,
					// so the card neither animates nor takes clicks while fading in.
					cardAnimator.enabled = false;
				}

				canvasGroup.alpha = 0;
				canvasGroup.blocksRaycasts = false;
				DOTween.To(() => canvasGroup.alpha, (a) => canvasGroup.alpha = a, 1, _zombieSlideInDuration)
					.OnComplete(() =>
				{
					canvasGroup.blocksRaycasts = true;
					if (null != cardAnimator)
					{
						cardAnimator.enabled = true;
					}
				});
			}
		}

		/// <summary>
		/// Destroys every child of the slot, which leaves it empty for the replacement check in
		/// RequestNewZombieCard.
		/// </summary>
		private void RemoveZombiesFrom(GameObject holder)
		{
			foreach (Transform child in holder.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Counts slots other than the given one that hold at least one child; RequestNewZombieCard
		/// compares this count with the remaining rewards.
		/// </summary>
		private int GetNumberOfOtherZombiesLeft(GameObject currentZombiePosition)
		{
			int zombiesCount = 0;
			foreach (var frontPosition in _zombieFrontPositions)
			{
				if (frontPosition != currentZombiePosition && frontPosition.transform.childCount > 0)
				{
					zombiesCount++;
				}
			}
			return zombiesCount;
		}
	}
}

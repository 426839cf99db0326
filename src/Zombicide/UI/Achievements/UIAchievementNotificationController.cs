/*
 * Slides a notification panel in and out to show unlocked achievement groups one at a time. On
 * enable it registers with the AchievementNotificationManager singleton, copies up to
 * _maxNotificationsAtOnce of the manager's queued groups into a local queue, asks the manager to
 * clear its queue, and waits for the scene loader before showing the first. Later unlocks arrive
 * through OnAchievementUnlocked. ProcessNextAchievement dequeues a group and calls Show, Show
 * schedules Hide, and the end of Hide's slide calls ProcessNextAchievement again. That chain stops
 * when the queue is empty or the per-run cap is reached.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Selrolor.Zombicide.Achivements;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Loading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Selrolor.Zombicide.UI.Achievements
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasGroup))]
	public class UIAchievementNotificationController : MonoBehaviour
	{
		[SerializeField]
		private float _hiddenPositionY;

		[SerializeField]
		private float _shownPositionY;

		[SerializeField]
		private float _showDuration = 0.5f;

		[SerializeField]
		private float _notificationDuration = 1f;

		[SerializeField]
		private float _hideDuration = 0.5f;

		[SerializeField]
		private int _maxNotificationsAtOnce = 3;

		private RectTransform _rectTransform;
		private CanvasGroup _canvasGroup;

		private bool _isQueueProcessing = false;
		private int _processedNotifications = 0;

		private Queue<IBackendAchievementGroup> _achievementQueue = new Queue<IBackendAchievementGroup>();

		/// <summary>
		/// Every tween is tagged with this label plus the instance id, so Kill calls only cancel
		/// this panel's own tweens.
		/// </summary>
		private const string DOTWEEN_LABEL = "achievement_notification";

		private void Awake()
		{
			_rectTransform = GetComponent<RectTransform>();
			_canvasGroup = GetComponent<CanvasGroup>();

			// The panel starts off-screen at the hidden offset, keeping its current X.
			_rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, _hiddenPositionY);
		}

		private void OnEnable()
		{
			if (AchievementNotificationManager.Instance != null)
			{
				AchievementNotificationManager.Instance.ConnectNotificationController(this);

				// Stops early when the manager returns null, meaning its queue is empty.
				for (int i = 0; i < _maxNotificationsAtOnce; i++)
				{
					var achievement = AchievementNotificationManager.Instance.GetQueuedAchievement();
					if (achievement == null)
					{
						break;
					}

					_achievementQueue.Enqueue(achievement);
				}

				AchievementNotificationManager.Instance.ClearQueuedAchievements();

				StartCoroutine(ProcessAchievementsOnSceneLoaded());
			}
			else
			{
				Debug.LogWarning("Achievement notification manager not found. Notifications won't be displayed.");
			}
		}

		private void OnDisable()
		{
			if (AchievementNotificationManager.Instance != null)
			{
				AchievementNotificationManager.Instance.DisconnectNotificationController(this);
			}
		}

		private void ShowNotification(IBackendAchievementGroup achievementGroup)
		{
			InstallAchievementInChildren(achievementGroup);
			Show();
		}

		private void InstallAchievementInChildren(IBackendAchievementGroup achievementGroup)
		{
			IBackendAchievement achievementToDisplay = null;

			if (achievementGroup != null)
			{
				foreach (var achievement in achievementGroup.Achievements)
				{
					var achievementState = achievement.GetAchievementState();
					// The condition amounts to "not received": the first achievement still to
					// earn, or earned but unclaimed, is shown. For states received,
					// achieved-unclaimed, unachieved, the second is picked.
					if (achievementState.IsAchieved == false || (achievementState.IsAchieved == true && achievementState.IsReceived == false))
					{
						achievementToDisplay = achievement;
						break;
					}
				}

				if (achievementToDisplay == null)
				{
					// When every achievement is received, the last one in the group is shown.
					achievementToDisplay = achievementGroup.Achievements[achievementGroup.Achievements.Count - 1];
				}
			}

			UIContainer<IBackendAchievement>.InstallInChildren(gameObject, achievementToDisplay);
			UIContainer<IBackendAchievementGroup>.InstallInChildren(gameObject, achievementGroup);
		}

		public void OnAchievementUnlocked(IBackendAchievementGroup achievementGroup)
		{
			_achievementQueue.Enqueue(achievementGroup);
			ProcessNextAchievement();
		}

		private IEnumerator ProcessAchievementsOnSceneLoaded()
		{
			// The flag is set before waiting, so unlocks that arrive during loading are only
			// queued and do not start a display early.
			_isQueueProcessing = true;

			var sceneLoader = ZenjectLocator.GetContainer(SceneManager.GetActiveScene()).TryResolve<SceneLoader>();

			while (sceneLoader.IsDone == false)
			{
				yield return null;
			}

			ProcessNextAchievement(true);
		}

		private void ProcessNextAchievement(bool isContinuation = false)
		{
			// A new trigger is ignored while a chain is running. Only continuations from the
			// scene-load coroutine or a finished Hide pass true and advance the queue.
			if (_isQueueProcessing && !isContinuation)
			{
				return;
			}

			// The cap counts notifications per run. With a cap of 3 and 5 queued, three are shown,
			// the fourth call resets the flag and counter, and two stay queued until the next
			// unlock restarts processing.
			if (_achievementQueue.Count == 0 || _processedNotifications >= _maxNotificationsAtOnce)
			{
				_isQueueProcessing = false;
				_processedNotifications = 0;
				return;
			}

			if (!isContinuation)
			{
				_isQueueProcessing = true;
			}

			_processedNotifications++;
			var nextItem = _achievementQueue.Dequeue();
			ShowNotification(nextItem);
		}

		public void Show()
		{
			// Cancels any pending hide or earlier show so that timings restart cleanly.
			DOTween.Kill(DOTWEEN_LABEL + GetInstanceID());
			_rectTransform.DOAnchorPosY(_shownPositionY, _showDuration).SetEase(Ease.InOutExpo).SetId(DOTWEEN_LABEL + GetInstanceID());

			// The alpha is reset to 0 and fades in during the second half of the slide. With the
			// defaults, the fade runs from 0.25s to 0.5s and Hide fires at 1.5s.
			_canvasGroup.alpha = 0f;
			DOTween
				.To(() => _canvasGroup.alpha, (a) => _canvasGroup.alpha = a, 1f, _showDuration / 2)
				.SetId(DOTWEEN_LABEL + GetInstanceID())
				.SetDelay(_showDuration / 2);

			DOVirtual.DelayedCall(_showDuration + _notificationDuration, () =>
			{
				Hide();
			}).SetId(DOTWEEN_LABEL + GetInstanceID());
		}

		public void Hide()
		{
			DOTween.Kill(DOTWEEN_LABEL + GetInstanceID());
			// OnKill runs when the slide finishes and is auto-killed, or when a later Show or Hide
			// kills it by id. Either way the queue advances.
			_rectTransform.DOAnchorPosY(_hiddenPositionY, _hideDuration)
				.SetId(DOTWEEN_LABEL + GetInstanceID())
				.OnKill(() =>
				{
					ProcessNextAchievement(true);
				});

			DOTween.To(() => _canvasGroup.alpha, (a) => _canvasGroup.alpha = a, 0f, _hideDuration).SetId(DOTWEEN_LABEL + GetInstanceID());
		}
	}
}

/*
 * Notifies UI controllers when an achievement group gains newly achieved achievements. Initialize
 * binds to the backend's achievement catalog, records every achievement already achieved so it is
 * never announced, and subscribes to catalog changes. Each change names a group; if any of its
 * achievements is newly achieved, the group goes to every connected controller, or into a queue
 * when none is connected. Dispose unsubscribes and forgets both the recorded ids and the queue.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Achievements;

namespace Selrolor.Zombicide.Achivements
{
    // A group achieved while no controller is connected waits in the queue (e.g. until back in the camp)
    public class AchievementNotificationManager : AchivementHandler
    {
        private readonly List<UIAchievementNotificationController> controllers = new List<UIAchievementNotificationController>();
        private readonly Queue<IBackendAchievementGroup> queue = new Queue<IBackendAchievementGroup>();
        /// <summary>
        /// Ids of achievements already seen as achieved; Add returning true marks the first
        /// sighting.
        /// </summary>
        private readonly HashSet<string> achieved = new HashSet<string>();
        private IBackendAchievementGroupsCatalog achievements;

        public static AchievementNotificationManager Instance { get; private set; }

        public void ConnectNotificationController(UIAchievementNotificationController controller)
        {
            // Connecting the same controller twice has no effect.
            if (!this.controllers.Contains(controller))
            {
                this.controllers.Add(controller);
            }
        }

        public void DisconnectNotificationController(UIAchievementNotificationController controller)
        {
            this.controllers.Remove(controller);
        }

        public IBackendAchievementGroup GetQueuedAchievement()
        {
            // Each call removes one group, and the result is null when the queue is empty.
            return this.queue.Count != 0 ? this.queue.Dequeue() : null;
        }

        public void ClearQueuedAchievements()
        {
            this.queue.Clear();
        }

        public override void Initialize()
        {
            base.Initialize();

            BackendManager backendManager = Singleton<BackendManager>.Instance;
            // Binds only once. When the backend or its catalog is not ready, nothing is bound, and
            // a later call can still bind.
            if (this.achievements == null && backendManager != null && backendManager.Data != null && backendManager.Data.Achievements != null)
            {
                this.achievements = backendManager.Data.Achievements;
                this.achievements.PropertyChanged += this.OnAchievementsChanged;
                // Achievements achieved before binding are recorded here without any notification.
                foreach (IBackendAchievementGroup group in this.achievements.Values)
                {
                    this.FindNewlyAchieved(group);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            if (this.achievements != null)
            {
                this.achievements.PropertyChanged -= this.OnAchievementsChanged;
                this.achievements = null;
            }
            this.achieved.Clear();
            this.queue.Clear();
        }

        private bool FindNewlyAchieved(IBackendAchievementGroup group)
        {
            // Count is used instead of Any so every new id in the group is added: with two new
            // ones, Any would stop after the first, and the second would be announced again on a
            // later change.
            return group.Achievements
                .Where(achievement => achievement.GetAchievementState().IsAchieved)
                .Count(achievement => this.achieved.Add(((IId)achievement).Id)) != 0;
        }

        private void OnAchievementsChanged(object sender, PropertyChangedEventArgs e)
        {
            IBackendAchievementGroup group;
            // The property name is used as a group key. Null (all properties changed), unknown
            // names and groups with nothing new are ignored.
            if (e.PropertyName == null || !this.achievements.TryGetValue(e.PropertyName, out group) || !this.FindNewlyAchieved(group))
            {
                return;
            }

            if (this.controllers.Count == 0)
            {
                this.queue.Enqueue(group);
                return;
            }
            // Iterates a copy so a controller can connect or disconnect during its callback
            // without breaking the loop.
            foreach (UIAchievementNotificationController controller in this.controllers.ToArray())
            {
                controller.OnAchievementUnlocked(group);
            }
        }

        private void Awake()
        {
            // The first instance wins; later ones never replace it.
            if (Instance == null)
            {
                Instance = this;
            }
        }

        private void OnDestroy()
        {
            // Unbinds before giving up the static slot, and clears the slot only if this object
            // holds it.
            this.Dispose();
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}

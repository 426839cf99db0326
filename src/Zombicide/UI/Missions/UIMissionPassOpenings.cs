/*
 * Shows one bullet per available pass opening and keeps the first "remaining" bullets active.
 * OnInstall rebuilds the bullet list for the new mission and then calls Refresh. Refresh adds
 * bullets if the total has grown, updates which bullets are active, and replays the staggered show
 * animation when the remaining count rises. It remembers the last remaining count between calls to
 * make that decision.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Currencies;
using Selrolor.Zombicide.UI.DB;
using Selrolor.Zombicide.Types;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.UI.Characters;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassOpenings : UIView<IBackendMission>
    {
        [SerializeField]
        private UIMissionPassBullet _uiBullet;
        [SerializeField]
        private float _firstBulletDelay;
        [SerializeField]
        private float _interBulletDelay;
        /// <summary>
        /// Holds the remaining-openings count seen at the previous Refresh. It is null right after
        /// install, so the first Refresh replays the animation unless the no-openings case applies.
        /// </summary>
        private int? lastActiveBullets;
        private List<UIMissionPassBullet> _passBullets = new List<UIMissionPassBullet>();

        protected override void OnInstall(IBackendMission value)
        {
            base.OnInstall(value);

            // Bullets from a previous install are destroyed first, so reinstalling does not stack
            // a second set.
            foreach (var passBullet in _passBullets)
            {
                Destroy(passBullet.gameObject);
            }
            _passBullets.Clear();
            lastActiveBullets = null;

            if (Data == null) return;

            var state = Data.GetMissionPassTransactionState();
            for (int i = 0; i < state.TotalAvailableOpeningsCount; ++i)
            {
                var passBullet = Instantiate(_uiBullet, transform , false);
                _passBullets.Add(passBullet);
            }

            Refresh();
        }
        
        public override void Refresh()
        {
            if (Data == null) return;

            var state = Data.GetMissionPassTransactionState();

            // The list only grows here. If the total shrinks, the extra bullets stay and are left
            // inactive by SetActiveBullets.
            if (_passBullets.Count < state.TotalAvailableOpeningsCount)
            {
                var toSpawnCount = state.TotalAvailableOpeningsCount - _passBullets.Count;
                for (int i = 0; i < toSpawnCount; ++i)
                {
                    var passBullet = Instantiate(_uiBullet, transform , false);
                    _passBullets.Add(passBullet);
                }
            }
            
            SetActiveBullets(state.RemainAvailableOpeningsCount);

            // True only when openings are used up while rewards remain, which suppresses the
            // replay. Otherwise the replay runs on the first refresh or on a rise. For example,
            // going from 1 to 2 replays, and going from 2 to 1 does not.
            var noOpeningsLeft = state.RemainAvailableOpeningsCount == 0 && state.RemainRewardsCount > 0;
            if (!noOpeningsLeft && (lastActiveBullets == null || state.RemainAvailableOpeningsCount > lastActiveBullets))
            {
                ShowBulletsInSequence(state.RemainAvailableOpeningsCount);
            }

            lastActiveBullets = state.RemainAvailableOpeningsCount;
        }

        private void SetActiveBullets(int activeBullets)
        {
            for (int i = 0; i < _passBullets.Count; i++)
            {
                var passBullet = _passBullets[i];
                if (passBullet == null) continue;
                
                // The first activeBullets entries are active. For example, with 3 bullets and 2
                // remaining, indices 0 and 1 are shown.
                passBullet.SetActive(i < activeBullets);
            }
        }

        private void ShowBulletsInSequence(int activeBullets)
        {
            for (int i = 0; i < _passBullets.Count; i++)
            {
                var passBullet = _passBullets[i];
                if (passBullet == null) continue;
                if (passBullet != null) passBullet.Reset();
                // Bullet i shows after _firstBulletDelay + i * _interBulletDelay. With 0.5 and 0.2
                // that gives 0.5, 0.7 and 0.9 seconds. The inner null check covers bullets
                // destroyed by a reinstall before the delayed call fires, because Unity's
                // destroyed objects compare equal to null.
                DOVirtual.DelayedCall(_firstBulletDelay + i * _interBulletDelay, () =>
                {
                    if (passBullet != null) passBullet.Show();
                });
            }
        }
    }
}

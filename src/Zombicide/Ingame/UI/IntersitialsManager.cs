/*
 * Holds the level-up interstitial and the hit frame and exposes each through a read-only property
 * so other code can reach them.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class IntersitialsManager : MonoBehaviour
    {
        [SerializeField]
        private LevelUpInterstitial _levelUpInterstitial;

        [SerializeField]
        private HitFrame _hitFrameInterstitial;

        public LevelUpInterstitial LevelUpInterstitial
        {
            get { return _levelUpInterstitial; }
        }

        public HitFrame HitFrameInterstitial
        {
            get { return _hitFrameInterstitial; }
        }
    }
}

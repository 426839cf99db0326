/*
 * Exposes its serialized skip button read-only, so other code can reach it without being able to
 * reassign it.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ZombieSpawnUI : MonoBehaviour
    {
        [SerializeField]
        private Button skipSpawnTurnButton;

        public Button SkipSpawnTurnButton
        {
            get
            {
                return skipSpawnTurnButton;
            }
        }
    }
}

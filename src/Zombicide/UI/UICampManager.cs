/*
 * Keeps one scene-wide instance that exposes the training ground and workshop transforms.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UICampManager : MonoBehaviour
    {
        public static UICampManager Instance;

        [SerializeField] private Transform _trainingGround;
        [SerializeField] private Transform _workshop;

        public Transform Workshop { get { return _workshop; } }
        public Transform TrainingGround { get { return _trainingGround; } }

        private void Awake()
        {
            // The first instance to wake becomes Instance; any later instance destroys its whole
            // game object, not just this component.
            if (null == Instance)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }
    }
}

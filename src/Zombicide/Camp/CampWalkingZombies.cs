/*
 * Fills the camp with randomly chosen walking mini zombies on tween paths, once, at Start. Every
 * DOTweenPath under this object is switched off first. A random share of them, bounded by the two
 * intensity sliders, is picked in shuffled order. Each picked path gets a zombie drawn by weight
 * from the _zombies list. The zombie is parented to the path and the path's tween is sped up or
 * slowed by that zombie's multiplier.
 */
namespace Selrolor.Zombicide.Camp
{
    using System.Linq;
    using DG.Tweening;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class CampWalkingZombies : MonoBehaviour
    {
        /// <summary>
        /// One spawnable kind: its prefab, its relative draw chance and the time scale applied to
        /// its path tween.
        /// </summary>
        [System.Serializable]
        public class WalkingZombie
        {
            public GameObject MiniZombiePrefab = null;
            public int Weight = 0;
            public float SpeedMultiplier = 1.0f;
        }

        /// <summary>
        /// Fractions of all child paths to use; OnValidate keeps the maximum at or above the
        /// minimum.
        /// </summary>
        [SerializeField]
        [Range(0f, 1f)]
        private float _minimumIntensity = 0f;

        [SerializeField]
        [Range(0f, 1f)]
        private float _maximumIntensity = 0f;

        [SerializeField]
        private WalkingZombie[] _zombies = null;

        private DOTweenPath[] _allPaths = null;
        private DOTweenPath[] _pathsToUse = null;

        private int _zombiesTotalWeight = 0;
        
        private void Start()
        {
            // All paths are turned off so that only the chosen ones below move.
            _allPaths = GetComponentsInChildren<DOTweenPath>();
            foreach (var path in _allPaths)
            {
                path.gameObject.SetActive(false);
            }

            foreach (var zombie in _zombies)
            {
                _zombiesTotalWeight += zombie.Weight;
            }

            var minimumPathsCount = Mathf.FloorToInt(_allPaths.Length*_minimumIntensity);
            var maximumPathsCount = Mathf.FloorToInt(_allPaths.Length*_maximumIntensity);
            // The integer Random.Range excludes its upper bound, so 10 paths with intensities 0.2
            // and 0.5 give a count of 2 to 4; equal bounds give exactly that count.
            var pathsToUseCount = Random.Range(minimumPathsCount, maximumPathsCount);
            // Sorting by a fresh random key shuffles the paths, so a random subset is taken.
            _pathsToUse = _allPaths
                .OrderBy(n => Random.value)
                .Take(pathsToUseCount)
                .ToArray();
            
            foreach (var path in _pathsToUse)
            {
                var zombie = GetRandomZombie();
                // A kind with no prefab leaves its path inactive.
                if (null == zombie.MiniZombiePrefab)
                {
                    continue;
                }

                var miniZombie = Instantiate(zombie.MiniZombiePrefab);
                miniZombie.transform.SetParent(path.transform);
                miniZombie.transform.localPosition = Vector3.zero;
                miniZombie.transform.localScale = Vector3.one;
                miniZombie.transform.localRotation = Quaternion.Euler(Vector3.zero);

                var tween = path.GetTween();
                // Scaling the path's own tween changes how fast this zombie walks without touching
                // the path's duration.
                tween.timeScale = zombie.SpeedMultiplier;
                path.gameObject.SetActive(true);
                path.DORestart();
            }
        }

        /// <summary>
        /// Weighted draw: with weights 3 and 1 the total is 4, and a roll of 0 to 2 picks the first
        /// kind while 3 picks the second.
        /// </summary>
        private WalkingZombie GetRandomZombie()
        {
            var randomWeight = Random.Range(0, _zombiesTotalWeight);
            var currentWeight = 0;

            foreach (var zombie in _zombies)
            {
                currentWeight += zombie.Weight;
                if (currentWeight > randomWeight)
                {
                    return zombie;
                }
            }
            
            return null;
        }

        private void OnValidate()
        {
            if (_maximumIntensity < _minimumIntensity)
            {
                _maximumIntensity = _minimumIntensity;
            }
        }
    }
}

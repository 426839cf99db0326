/*
 * Sets the image for a mission goal's icon. Refresh picks the catalog sprite for the goal type and
 * swaps in a sprite specific to species and type for kill goals. It also tints collect goals by
 * their colour and plays a short scale-in tween. The catalog comes from Zenject injection, with a
 * lookup in the object's container as fallback when injection left it empty.
 */
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zenject;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIMissionGoalIcon : MonoBehaviour
    {
        /// <summary>
        /// Filled by Zenject when this object is injected; otherwise Refresh resolves it on demand.
        /// </summary>
        [Inject]
        private MissionGoalIconsCatalog _iconsHolder;

        [SerializeField]
        private Image _iconImage;

        public void Refresh(IMissionGoal currentGoal)
        {
            // A null goal hides the icon. A missing Image reference ends the call with nothing to
            // change.
            if (currentGoal == null || null == _iconImage)
            {
                if (null != _iconImage)
                {
                    _iconImage.enabled = false;
                }
                return;
            }

            if (null == _iconsHolder)
            {
                // TryResolve yields null when the catalog is not bound, and a missing container
                // also leaves the field null.
                DiContainer container = ZenjectLocator.GetContainer(this);
                _iconsHolder = container == null ? null : container.TryResolve<MissionGoalIconsCatalog>();
            }

            // Without a catalog the icon keeps its previous state and only a warning is logged.
            if (null == _iconsHolder)
            {
                Debug.LogWarning("[UI][GoalIcon] Icons holder not defined");
                return;
            }

            _iconImage.enabled = true;
            // Each refresh restarts from zero scale and grows to full size over 0.3 seconds.
            _iconImage.transform.localScale = Vector3.zero;
            _iconImage.transform.DOScale(1f, 0.3f);

            var goalType = currentGoal.GoalType;

            Sprite icon = null;
            // The first catalog entry with a matching goal type wins. With no match the sprite is
            // cleared to null.
            for (int i = 0; i < _iconsHolder.Icons.Length; i++)
            {
                if (_iconsHolder.Icons[i].GoalType == goalType)
                {
                    icon = _iconsHolder.Icons[i].Icon;
                    break;
                }
            }

            _iconImage.sprite = icon;

            if (goalType == MissionGoalType.kill_n_zombies)
            {
                SetKillZombiesIcon(currentGoal);
            }

            if (goalType == MissionGoalType.collect_objective)
            {
                var killZombiesGoal = currentGoal as CollectObjectivesGoal;

                // A colour not handled below keeps the image's previous tint.
                switch (killZombiesGoal._goalColor)
                {
                    case GoalColor.blue:
                        _iconImage.color = new Color32(0, 139, 255, 255);
                        break;
                    case GoalColor.green:
                        _iconImage.color = new Color32(167, 255, 0,255);
                        break;
                    case GoalColor.red:
                        _iconImage.color = new Color32(204, 0, 0, 255);
                        break;
                    case GoalColor.yellow:
                        _iconImage.color = new Color32(255, 215, 0, 255);
                        break;
                    case GoalColor.purple:
                        _iconImage.color = new Color32(255, 0, 215, 255);
                        break;
                }
            }
            else
            {
                // Other goal types reset the tint so an earlier colour does not carry over.
                _iconImage.color = Color.white;
            }
        }

        /// <summary>
        /// Only the first species and the first zombie type are matched. The general sprite for the
        /// goal type stays when the goal is not a KillNZombiesGoal, when either list is empty, or
        /// when the catalog has no entry for that species or type.
        /// </summary>
        private void SetKillZombiesIcon(IMissionGoal currentGoal)
        {
            KillNZombiesGoal killZombiesGoal = currentGoal as KillNZombiesGoal;

            if (null == killZombiesGoal)
                return;

            if (killZombiesGoal.SpeciesToKill.Length <= 0 || killZombiesGoal.TypesToKill.Length <= 0)
                return;

            var species = killZombiesGoal.SpeciesToKill[0];
            var type = killZombiesGoal.TypesToKill[0];

            MissionGoalIconsCatalog.KillZombieIcon[] icons = null;

            foreach (var speciesIcon in _iconsHolder.KillZombiesIcons)
            {
                if (speciesIcon.ZombieSpecies == species)
                {
                    icons = speciesIcon.Icons;
                    break;
                }
            }

            if (icons == null) return;

            foreach (var icon in icons)
            {
                if (icon.ZombieType == type)
                {
                    _iconImage.sprite = icon.Icon;
                    break;
                }
            }
        }
    }
}

/*
 * Shows the warning for a mission locked by the tutorial, with the chapter and mission number of
 * the mission tied to an unlocking level filled in. The level comes from a referenced
 * UIUnlockingLevelAvailability; if none is assigned, Awake looks for one on the same object. That
 * level is looked up by id in the backend's unlocking-levels catalog.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.UnlockingLevels;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.UnlockingLevels;

namespace Selrolor.Zombicide.UI.WarningPopup
{
    public class UIWarningShowActionTutorialMissionLocked : UIWarningShowAction
    {
        [UnityEngine.SerializeField]
        private UIUnlockingLevelAvailability unlockingLevelAvailability;

        protected virtual void Awake()
        {
            if (null == unlockingLevelAvailability)
            {
                unlockingLevelAvailability = GetComponent<UIUnlockingLevelAvailability>();
            }
        }

        protected override void Execution()
        {
            var backendData = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data : null;
            var backentUnlockingLevels = backendData != null ? backendData.UnlockingLevels : null;
            var backendUnlockingLevel  = backentUnlockingLevels != null && unlockingLevelAvailability != null
                ? backentUnlockingLevels[ConstantsUnlockingLevels.GetUnlockingLevelId(unlockingLevelAvailability.UnlockingLevel)]
                : null;
            var relatedMission = backendUnlockingLevel != null ? backendUnlockingLevel.RelatedMission : null;

            // If any step of the lookup yields null, both placeholders get empty strings, so the
            // format still receives two arguments.
            if (relatedMission != null)
            {
                SetParameters(relatedMission.StaticInfo.ChapterNumber, relatedMission.StaticInfo.Number);
            }
            else
            {
                SetParameters(string.Empty, string.Empty);
            }

            base.Execution();
        }
    }
}

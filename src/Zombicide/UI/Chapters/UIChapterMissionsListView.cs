/*
 * Lays out up to five mission icons over the chapter part whose index matches the chapter number.
 * Awake creates the five icon holders once. Refresh activates the matching part, moves one holder
 * onto each of that part's mission positions, installs the mission and its derived availability
 * data, and hides the holders it does not use. ActivateChapterPart must run before the loop,
 * because it sets the positions array the loop indexes.
 */
using Selrolor.Zombicide.Backend.Chapters;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterMissionsListView : UIView<IBackendChapter>
    {
        /// <summary>
        /// Fixes the size of both holder arrays and how many icon instances Awake creates.
        /// </summary>
        private const int MAX_MISSIONS_COUNT = 5;
        
        [SerializeField]
        private RectTransform _missionIconPrefab;

        [SerializeField]
        private UIChapterMissionsPositions[] _chapterParts;
        
        /// <summary>
        /// Holds the instantiated prefab roots; these are what get reparented onto the mission
        /// positions.
        /// </summary>
        private RectTransform[] _missionIconsHolders = new RectTransform[MAX_MISSIONS_COUNT];
        /// <summary>
        /// Holds the first child RectTransform of each instantiated root, at the same index as its
        /// holder.
        /// </summary>
        private RectTransform[] _missionIconsToMove = new RectTransform[MAX_MISSIONS_COUNT];
        /// <summary>
        /// Set by ActivateChapterPart to the position slots of the active chapter part.
        /// </summary>
        private RectTransform[] _missionPositions;

        protected override void Awake()
        {
            base.Awake();
            
            if (null == _missionIconPrefab)
            {
                Debug.LogError(UIAssertsMessages.GetMissingReferenceMsg("missionIcon"));
                return;
            }

            for (int i = 0; i < MAX_MISSIONS_COUNT; i++)
            {
                // Each instance starts under this view; its scale is reset to one before Refresh
                // moves it to a slot.
                var newMissionIconInstance = Instantiate(_missionIconPrefab, transform);
                newMissionIconInstance.transform.localScale = Vector3.one;
                newMissionIconInstance.transform.position = Vector3.zero;
                _missionIconsHolders[i] = newMissionIconInstance;
                _missionIconsToMove[i] = newMissionIconInstance.transform.GetChild(0).GetComponent<RectTransform>();
            }
        }

        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            var missions = Data.Missions;
            // Chapter numbers start at 1, so chapter 1 uses part 0.
            ActivateChapterPart(Data.StaticInfo.Number - 1);

            for (int i = 0; i < missions.Count; i++)
            {
                if (_missionIconsHolders[i] != null)
                {
                    _missionIconsHolders[i].gameObject.SetActive(true);
                }
                else
                {
                    return;
                }
                
                var data = new UIChapterMissionData();
                // A mission is available when it is the first one or the one before it is passed.
                // For example, with missions [passed, not passed, not passed], missions 0 and 1
                // are available and mission 2 is not.
                data.IsAvailable = i == 0 || missions[i - 1].IsMissionPassed;
                data.IsFinalMission = i == missions.Count - 1;
                
                // Parents the holder to its slot and centres it there, so the slot alone decides
                // where it appears on screen.
                _missionIconsHolders[i].SetParent(_missionPositions[i]);
                _missionIconsHolders[i].localPosition = Vector3.zero;

                // Hides the slot of an unavailable mission, which also hides the holder now
                // parented under it.
                _missionPositions[i].gameObject.SetActive(data.IsAvailable);
                
                _missionIconsHolders[i].InstallInChildren(missions[i]);
                // Installs both the mission itself and the derived availability data, so child
                // views can read either one.
                _missionIconsHolders[i].InstallInChildren(data);
            }

            // Hides the holders past the mission count. For example, three missions leave holders
            // 3 and 4 hidden.
            for (int i = missions.Count; i < _missionIconsHolders.Length; i++)
            {
                if (_missionIconsHolders[i] != null)
                {
                    _missionIconsHolders[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows only the part at id and hides all the others, then takes that part's slots as the
        /// current positions.
        /// </summary>
        private void ActivateChapterPart(int id)
        {
            for (int i = 0; i < _chapterParts.Length; i++)
            {
                _chapterParts[i].gameObject.SetActive(i == id);
            }

            _missionPositions = _chapterParts[id].MissionPositions;
        }
    }
}

/*
 * Describes one character row of the tales list: the character, its chapters, and the first
 * mission of the first chapter. The row derives its sort order, lock state and started flag from
 * that mission. It subscribes to the mission's change events and re-raises each one as a change of
 * every property, so bound views recompute LockState and IsStarted. The subscription is removed
 * only in the finalizer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Tales
{
    public sealed class UITalesCharacterListItemData : INotifyPropertyChanged
    {
        #region Fields

        private readonly ICharacter character;
        private readonly IEnumerable<IBackendChapter> chapters;
        private readonly IBackendChapter firstChapter;
        private readonly IBackendMission firstMission;
        private readonly int order;

        #endregion

        #region Constructor

        public UITalesCharacterListItemData(ICharacter character, IEnumerable<IBackendChapter> chapters)
        {
            this.character = character;
            this.chapters = chapters;

            // Only the first chapter and that chapter's first mission are used; a null or empty
            // chapter list leaves both null.
            this.firstChapter = chapters != null ? chapters.FirstOrDefault() : null;
            this.firstMission = firstChapter != null ? firstChapter.Missions.FirstOrDefault() : null;
            // Order is the required mission's order when one exists, 0 when the first mission has
            // no prerequisite, and int.MaxValue when there is no first mission. For example, a
            // character with no chapters sorts after every other row.
            this.order = firstMission != null
                ? (firstMission.StaticInfo.RequiredMission != null ? firstMission.StaticInfo.RequiredMission.StaticInfo.Order : 0)
                : int.MaxValue;

            if(firstMission != null)
            {
                firstMission.PropertyChanged += OnMissionPropertyChanged;
            }
        }

        #endregion

        #region Properties

        public IBackendChapter FirstChapter
        {
            get { return firstChapter; }
        }

        public IBackendMission FirstMission
        {
            get { return firstMission; }
        }

        public IEnumerable<IBackendChapter> Chapters
        {
            get { return chapters; }
        }

        public ICharacter Character
        {
            get { return character; }
        }

        /// <summary>
        /// True only once the first mission is passed, not when it has merely been begun.
        /// </summary>
        public bool IsStarted
        {
            get { return this.firstMission != null && firstMission.IsMissionPassed; }
        }

        public UITalesCharacterListItemLockState LockState
        {
            get
            {
                if(character == null)
                {
                    return UITalesCharacterListItemLockState.Unavailable;
                }

                if(firstMission == null)
                {
                    return UITalesCharacterListItemLockState.Unavailable;
                }

                // The row is Locked only when a prerequisite mission exists and is not yet passed;
                // with no prerequisite it is Unlocked.
                if(firstMission.StaticInfo.RequiredMission != null && !firstMission.StaticInfo.RequiredMission.IsMissionPassed)
                {
                    return UITalesCharacterListItemLockState.Locked;
                }

                return UITalesCharacterListItemLockState.Unlocked;
            }
        }

        public int Order
        {
            get { return order; }
        }

        #endregion

        #region Destructor

        ~UITalesCharacterListItemData()
        {
            if(firstMission != null)
            {
                firstMission.PropertyChanged -= OnMissionPropertyChanged;
            }
        }

        #endregion

        #region Bakcend events handling

        private void OnMissionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The mission's own property name is dropped, because every property of this row may
            // depend on the mission.
            NotifyPropertyChanged(string.Empty);
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An empty property name tells INotifyPropertyChanged listeners that all properties may
        /// have changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

/*
 * Survivor piece on the board that wraps a backend character and builds its per-board controllers:
 * rank, skills, action points, hands, level and health. AssignData must run before Init, since
 * Init reads BackendCharacter and the on-board id, and InitAfterLoad needs the controllers that
 * Init creates. TurnStart and TurnEnded refresh or burn action points and reset the per-turn
 * flags. When GotHit or a loaded save leaves the character dead, it leaves its zone, hides its
 * GameObject and reports to BoardGameController.
 */
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.UI;
using UnityEngine;
using ICharacter = Selrolor.Zombicide.Backend.Types.ICharacter;
using System.ComponentModel;
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.BoardActors;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Ingame.Survivor;
using Selrolor.Zombicide.Ingame.UI;

namespace Selrolor.Zombicide.Ingame
{
    public class BoardCharacter : BoardActor, IBoardCharacter
    {
        #region Editor assignments

        [SerializeField]
        BoardCharacterFactory _boardCharacterFactory;
        [SerializeField]
        public SelectionMarker _selectionMarker;
        [SerializeField]
        BoardCharacterSkillsAboveHead _aboveHeadSkills;
        [SerializeField]
        BoardCharacterHealth.Settings _characterHealthSettings;

        #endregion

        #region Controllers
        BoardCharacterActionPoints _actionPoints;
        BoardCharacterHealth _healthController;
        CharacterUI _characterUI;
        #endregion

        #region Logic info variables
        public string Id { get { return BackendCharacter.Id; } }

        public ICharacter BackendCharacter { get; private set; }

        public ICharacterStaticInfo StaticInfo { get; private set; }

        public ICharacterHands Hands { get; private set; }

        public ICharacterLevel Level { get; private set; }

        public ICharacterRank Rank { get; private set; }

        public BoardCharacterSkills Skills { get; private set; }

        public IBoardCharacterHealth Health { get { return _healthController; } }

        public BoardCharacterActionPoints ActionPoints { get { return _actionPoints; } }
        #endregion

        #region UI info variables
        public IActionPointsInfo ActionPointsInfo { get { return _actionPoints; } }

        public SelectionMarker SelectionMarker { get { return _selectionMarker; } }

        public BoardCharacterSkillsAboveHead AboveHeadSkills { get { return _aboveHeadSkills; } }
        #endregion

        GameObject _renderObject;

        int _id;

        bool _searchPerformed = false;
        bool _hitted = false;
        bool _performingAction = false;

        /// <summary>
        /// Number of Basic action points every survivor gets before extra skill slots are added.
        /// </summary>
        int _actionsAtStart = 3;

        public override ActorType ActorType { get { return ActorType.SURVIVOR; } }

        /// <summary>
        /// Active means alive with at least one unlocked, unused action point; locked skill slots
        /// never count.
        /// </summary>
        public bool IsActive { get { return !Health.IsDead && _actionPoints.LeftActions > 0; } }

        public bool PerformingAction { get { return _performingAction; } set { _performingAction = value; } }

        public event Action<int> OnExperienceGain;

        public BoardCharacterAnimsController AnimsController { get; private set; }

        #region Init/Close methods
        public void AssignData(ICharacter iCharacter, int onBoardId)
        {
            BackendCharacter = iCharacter;

            _id = onBoardId;
        }

        public void Init ()
        {
            StaticInfo = new BoardCharacterStaticInfo(BackendCharacter.StaticInfo);

            Rank = new BoardCharacterRank(BackendCharacter.Rank, this);
            // Skills are built before action points because the action point constructor reads
            // them to add locked extra-action slots.
            Skills = new BoardCharacterSkills(this, BackendCharacter.Rank);
            _actionPoints = new BoardCharacterActionPoints(this, _actionsAtStart, Skills.GetAllSkills());
            Hands = new BoardCharacterHands(BackendCharacter.Hands, this);
            Level = new BoardCharacterLevel(BackendCharacter.Level);

            SurvivorSkeleton skeleton;
            // The factory spawns the visual and returns its skeleton through the out parameter;
            // the anims and health controllers depend on it, so they are built afterwards.
            _boardCharacterFactory.Create(_id, this, out skeleton);

            _characterUI = UIManager.Instance.CharacterUI;
            AnimsController = skeleton.GetAnimsController();
            _healthController = new BoardCharacterHealth(AnimsController, _characterHealthSettings, this);

            _aboveHeadSkills.Init(this);
            UIContainer<IBoardCharacter>.InstallInChildren(this, this);
        }

        public void InitAfterLoad(AutoSaveCharData data)
        {
            ((BoardCharacterLevelStats)Level.Stats).BoardHealth = data.healthPoints;
            Skills.SetAfterLoad(data);
            // Above Blue, skill slots whose unlock level has been reached are opened and the
            // action panel is redrawn.
            if (GetLevel() != DangerLevel.Blue)
            {
                _actionPoints.UnlockActionPoints();
                _characterUI.ActionsInfoUI.Refresh(this);
            }
            // A character saved as dead is removed from the board right away.
            if(_healthController.IsDead)
            {
                CharacterDiead();
            }
        }
        #endregion

        #region Health management
        public void Kill()
        {
            _healthController.Kill();
        }

        public void GotHit(int hitPoints = 1)
        {
            // Flag read by WasHittedInLastTurn; only TurnStart clears it.
            _hitted = true;
            _healthController.GotHit(hitPoints);

            if(_healthController.IsDead)
            {
                CharacterDiead();
            }
        }

        public void GotHealth(int healthPoints = 1)
        {
            _healthController.GotHealth(healthPoints);
        }
        #endregion

        public void GotExp(int exp)
        {
            // Dead characters gain nothing; subscribers receive the raw amount.
            if (Health.IsDead)
                return;

            if (OnExperienceGain != null)
                OnExperienceGain(exp);
        }

        /// <summary>
        /// Leaves the zone first, then hides the object, then lets the game controller react to the
        /// death.
        /// </summary>
        void CharacterDiead()
        {
            GetZone().RemoveCharacter(this);
            gameObject.SetActive(false);
            BoardGameController.Instance.CharacterDiead(this);
        }

        public void DiscardAction(ActionType actionType)
        {
            // Spends the last free unlocked slot of exactly this type; a Basic slot is not used in
            // its place.
            _actionPoints.UseActionPoint(actionType);
        }

        #region UI update methods
        public void CharacterSelected ()
		{			
			_characterUI.ActionsInfoUI.Refresh(this);
            RefreshUi();
		}
        #endregion

        #region Ability methods
        /// <summary>
        /// Resets per-turn state: skills, unlocked action points back to unused, the hit and search
        /// flags, and the action panel.
        /// </summary>
        public void TurnStart ()
        {
            Skills.RefreshSkills();
            _actionPoints.RefreshActionPoints();

            _hitted = false;

            _characterUI.ActionsInfoUI.Refresh(this);
            
            _searchPerformed = false;
        }
		
		public void TurnEnded()
        {
            _performingAction = false;

            // Burns every remaining unlocked point, which also records whether any action had been
            // spent this turn.
            _actionPoints.UseAllLeftActions();

            // Each equipped hand weapon reloads at the end of the turn.
            if(Hands.LeftHandWeapon != null)
                (Hands.LeftHandWeapon as IBoardWeapon).Reloading.Reload();
            if (Hands.RightHandWeapon != null)
                (Hands.RightHandWeapon as IBoardWeapon).Reloading.Reload();
        }

        public void RefreshUi ()
        {
            _characterUI.Refresh (this);
        }

        public bool WasHittedInLastTurn()
		{
			return _hitted;
		}

		public bool IsPerformingAction()
		{
			return _performingAction;
		}

		public int GetId()
		{
			return _id;
		}

		public bool SearchPerformed()
		{
			return _searchPerformed;
		}
        #endregion

        /// <summary>
        /// The danger level is board-wide, read from the game controller, not kept per character.
        /// </summary>
        public DangerLevel GetLevel()
        {
            return BoardGameController.Instance.BoardDangerLevel.DangerLevel;
        }

        public ICharacter GetICharacter()
        {
            return this as ICharacter;
        }

        #region INotifyPropertyChanged members
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

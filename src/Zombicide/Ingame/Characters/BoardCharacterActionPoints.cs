/*
 * Keeps a character's ordered list of action slots: Basic slots first, then, for each skill in
 * extra_action mode, MainValue locked slots of the matching type. Slots unlock when the board
 * danger level reaches their UnlockLevel, both in the constructor and on the OnNewDangerLevel
 * event. Queries count unlocked, unused slots and treat Basic slots as fit for any action, while
 * spending scans from the end of the list, so skill slots are used before Basic ones.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Ingame.Survivor;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public class BoardCharacterActionPoints : IActionPointsInfo
	{
		List<ActionPoint> _actionPoints;

		bool _usedActionsInTurn;

		public BoardCharacterActionPoints (BoardCharacter character, int startActions, BoardSkill[] characterSkills)
		{
			_actionPoints = new List<ActionPoint>();

			for (int i = 0; i < startActions; i++)
			{
                _actionPoints.Add(new ActionPoint(ActionType.Basic, false));
			}

            for (int i = 0; i < characterSkills.Length; i++)
            {
                if (characterSkills[i].SkillMode == ConstantsSkills.SkillMode.extra_action)
                {
                    var actionType = GetActionTypeBySkill(characterSkills[i].SkillType);

					for (int j = 0; j < characterSkills[i].MainValue; j++)
					{
						_actionPoints.Add(new ActionPoint(actionType, true, characterSkills[i]));
					}
                }
            }

			UnlockActionPoints();
            // Later danger increases unlock more slots, and UnlockActionPoints also marks them
            // unused, so a newly unlocked slot can be used at once, even mid-turn.
            BoardGameController.Instance.BoardDangerLevel.OnNewDangerLevel += UnlockActionPoints;
		}

		public int LeftActions
		{
			get
			{
                int leftActions = 0;

				for (int i = 0; i < _actionPoints.Count; i++)
				{
					if (!_actionPoints[i].IsLocked && !_actionPoints[i].WasUsed)
						leftActions++;
				}

				return leftActions;
			}
		}

		public void UseActionPoint(ActionType actionType)
		{
			for (int i = _actionPoints.Count - 1; i >= 0; i--)
			{
				if (_actionPoints[i].ActionType == actionType && !_actionPoints[i].IsLocked && !_actionPoints[i].WasUsed)
				{
					_actionPoints[i].WasUsed = true;

					break;
				}
			}
		}

		public void UnlockActionPoints()
		{
			var level = BoardGameController.Instance.BoardDangerLevel.DangerLevel;

            foreach (var ap in _actionPoints)
            {
                if (ap.IsLocked && ap.UnlockLevel <= level)
                {
                    ap.IsLocked = false;
					ap.WasUsed = false;
                }
            }
		}

        public void UseAllLeftActions()
        {
			// Becomes true if any unlocked slot was already spent before this end-of-turn burn;
			// for example, 2 of 3 used gives true and 0 of 3 gives false.
			_usedActionsInTurn = false;

            for (int i = 0; i < _actionPoints.Count; i++)
            {
                if (!_actionPoints[i].IsLocked)
                {
					if(_actionPoints[i].WasUsed)
						_usedActionsInTurn = true;

					_actionPoints[i].WasUsed = true;
                }
            }
        }

        public void RefreshActionPoints()
        {
            for (int i = 0; i < _actionPoints.Count; i++)
            {
				if (!_actionPoints[i].IsLocked)
				{
					_actionPoints[i].WasUsed = false;
				}
            }
        }

		ActionType GetActionTypeBySkill(ConstantsSkills.Skill skill)
		{
            return ConstantsActions.GetActionTypeBySkill(skill);
		}

		public bool UsedActionsInTurn
		{
			get
			{
				return _usedActionsInTurn;
			}
		}

		public IActionPoint[] CharacterActionPoints 
		{
			get 
			{
				// A new array each call, so callers cannot change the list, but the elements are
				// the live slot objects.
				IActionPoint[] returnedVal = new IActionPoint[_actionPoints.Count];
				for (int i = 0; i < _actionPoints.Count; i ++)
				{
					returnedVal [i] = _actionPoints [i];
				}
				return returnedVal;
			}
		}

		/// <summary>
		/// True if any free slot is Basic or exactly the requested type.
		/// </summary>
		public bool CanAffordAction (ActionType action)
		{
			for (int i = 0; i < _actionPoints.Count;i ++)
			{					
				if (!_actionPoints[i].IsLocked && !_actionPoints[i].WasUsed)
				{			
					if (_actionPoints[i].ActionType == ActionType.Basic || _actionPoints[i].ActionType == action)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Example: two free Basic slots and one free slot of type T give 3 for T and 2 for any
		/// other type.
		/// </summary>
		public int MaxCostOfAction (ActionType action)
		{
			int actionsLeft = 0;
			for (int i = 0; i < _actionPoints.Count;i ++)
			{
				if (!_actionPoints[i].IsLocked && !_actionPoints[i].WasUsed)
				{
					if (_actionPoints[i].ActionType == ActionType.Basic || _actionPoints[i].ActionType == action)
					{
						actionsLeft ++;
					}
				}
			}
			return actionsLeft;
		}

		/// <summary>
		/// Collects the types of the first neededActions matching free slots, scanning from the
		/// end; if fewer match, the remaining entries stay default(ActionType).
		/// </summary>
		public ActionType[] ActionTypesToUse (int neededActions, ActionType action)
		{
			ActionType[] returnedValue = new ActionType[neededActions];

			int x = 0; 
			for (int i = _actionPoints.Count - 1;i >= 0;i --)
			{
				if (!_actionPoints[i].IsLocked && !_actionPoints[i].WasUsed)
				{
					if (_actionPoints[i].ActionType == ActionType.Basic || _actionPoints[i].ActionType == action)
					{
						returnedValue[x] = _actionPoints[i].ActionType;
						x ++;
						if (x == neededActions)
						{
							return returnedValue;
						}
					}
				}
			}
			return returnedValue;
		}

	}
}

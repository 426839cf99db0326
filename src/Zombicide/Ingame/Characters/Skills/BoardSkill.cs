/*
 * Board-side copy of one backend skill holding its type, mode, unlock danger level and a usage
 * counter that raises PropertyChanged on every set. Type and mode are resolved from the backend's
 * ids through ConstantsSkills, and for the two limited modes MainValue also serves as the usage
 * limit.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using System.ComponentModel;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Ingame.Characters.Skills
{
    public class BoardSkill : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for UsagesCount, so that each change can raise PropertyChanged.
        /// </summary>
        private int _usageCount;

        public string Id { get; private set; }
        public ISkill BackendSkill { get; private set; }
        public ConstantsSkills.Skill SkillType { get; private set; }
        public ConstantsSkills.SkillMode SkillMode { get; private set; }
        public DangerLevel UnlockDangerLevel { get; private set; }
        public int MainValue { get; private set; }
        public IAbilityLevel AbilityLevel { get; private set; }
        public IDictionary<string, object> Properties { get; private set; }
        /// <summary>
        /// 0 means no limit; only the two limited modes get a nonzero value.
        /// </summary>
        public int LimitOfUsing { get; private set; }
        public int UsagesCount
        {
            get
            {
                return _usageCount;
            }

            set
            {
                _usageCount = value;
                // Notifies with an empty name on every assignment, including the reset in the
                // constructor, which runs before any handler can be attached.
                NotifyPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public BoardSkill(IAbilityLevel abilityLevel, ISkill backendSkill, DangerLevel unlockLevel)
        {
            Id = backendSkill.Id;
            BackendSkill = backendSkill;
            SkillType = ConstantsSkills.GetSkillById(backendSkill.Group);
            SkillMode = SkillModeFromSkill(backendSkill);
            UnlockDangerLevel = unlockLevel;
            MainValue = backendSkill.MainValue;
            AbilityLevel = abilityLevel;
            Properties = backendSkill.CustomValues;
            // Example: limited_per_turn with MainValue 2 gives a limit of 2, while extra_action
            // with MainValue 2 gives 0, which the skill queries treat as unlimited.
            LimitOfUsing = (SkillMode == ConstantsSkills.SkillMode.limited_per_turn || SkillMode == ConstantsSkills.SkillMode.limited_per_mission) ? MainValue : 0;
            UsagesCount = 0;
        }

        public bool IsActive(BoardCharacter character)
        {
            // Rotten counts as active only before the character has used any action this turn;
            // every other skill type is always active.
            if (SkillType == ConstantsSkills.Skill.rotten)
            {
                return !character.ActionPointsInfo.UsedActionsInTurn;
            }

            return true;
        }

        private ConstantsSkills.SkillMode SkillModeFromSkill(ISkill skill)
        {

            // Modes are tested in order, and any id that matches none becomes other, which has no
            // usage limit.
            if (skill.Mode == ConstantsSkills.GetSkillModeId(ConstantsSkills.SkillMode.limited_per_turn))
            {
                return ConstantsSkills.SkillMode.limited_per_turn;
            }
            if (skill.Mode == ConstantsSkills.GetSkillModeId(ConstantsSkills.SkillMode.limited_per_mission))
            {
                return ConstantsSkills.SkillMode.limited_per_mission;
            }
            if (skill.Mode == ConstantsSkills.GetSkillModeId(ConstantsSkills.SkillMode.extra_action))
            {
                return ConstantsSkills.SkillMode.extra_action;
            }
            return ConstantsSkills.SkillMode.other;
        }

        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

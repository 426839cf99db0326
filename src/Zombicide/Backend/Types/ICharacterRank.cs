using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterRank :
        IEntity,
        ILevel,
        IId,
        IProperties
    {
        /// <summary>
        /// Ability levels are exposed both as objects and as plain level numbers.
        /// </summary>
        System.Collections.Generic.IList<IAbilityLevel> AbilitiesLevels { get; }
        System.Collections.Generic.IList<int> AbilitiesLevelsNumbers { get; }
        /// <summary>
        /// Skill lookup by ConstantsSkills value.
        /// </summary>
        ISkill TryGetSkill(ConstantsSkills.Skill skill);

        /// <summary>
        /// Count of displayed stars (excluding the possible 'PLUS' character prefixe)
        /// the count does not include the special case where all 7 abilities 
        /// are upgraded to their max levels. In this case the current level is displayed in stars-like manner
        /// </summary>
        int StarsCount { get; }
    }
}

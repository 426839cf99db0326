/*
 * Exposes a backend rank by forwarding every property to it on each access, and adds a skill
 * lookup that goes through the board character's skill set. TryGetSkill returns the backend skill
 * only when the character can currently use it, and null otherwise.
 */
using System.Collections.Generic;

using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Constants;



namespace Selrolor.Zombicide.Ingame
{
    public class BoardCharacterRank : ICharacterRank
    {
        public IList<IAbilityLevel> AbilitiesLevels { get { return _backendRank.AbilitiesLevels; } }
        public IList<int> AbilitiesLevelsNumbers { get { return _backendRank.AbilitiesLevelsNumbers; } }
        public string Id { get { return _backendRank.Id; } }
        public int Number { get { return _backendRank.Number; } }
        public IDictionary<string, object> Properties { get { return _backendRank.Properties; } }
        public int StarsCount { get { return _backendRank.StarsCount; } }



        private IBoardCharacter _boardCharacter;
        private ICharacterRank _backendRank;



        public BoardCharacterRank(ICharacterRank backendData, IBoardCharacter boardCharacter)
        {
            _backendRank = backendData;
            _boardCharacter = boardCharacter;
        }

        public ISkill TryGetSkill(ConstantsSkills.Skill skill)
        {
            // HasSkill also requires the skill to be unlocked at the character's current danger
            // level, within its usage limit and active, so a skill listed in the rank can still
            // give null here.
            if (_boardCharacter.Skills.HasSkill(skill))
            {
                return _boardCharacter.Skills.GetSkillByType(skill).BackendSkill;
            }

            return null;
        }
    }
}

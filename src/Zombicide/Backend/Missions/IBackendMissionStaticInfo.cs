/*
 * Fixed description of a mission: texts and dialogs, chapter and number strings, goal and length
 * kinds, ingame settings, order, and the class, character, mission or door it requires.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Dialogues;

namespace Selrolor.Zombicide.Backend.Missions
{
    public interface IBackendMissionStaticInfo :
        IEntity
    {
        IBackendDialog BeginDialog { get; }
        /// <summary>
        /// Chapter, ChapterNumber, Number and Level are strings, not integers. Their ordering is
        /// textual unless they are parsed first.
        /// </summary>
        string Chapter { get; }
        string ChapterNumber { get; }
        int CharactersCount { get; }
        float CratesProbability { get; }
        string Description { get; }
        IBackendDialog EndDialog { get; }
        ConstantsMissions.GoalType GoalType { get; }
        IBackendMissionIngameSettings IngameSettings { get; }
        ConstantsMissions.Length Length { get; }
        string Level { get; }
        string Number { get; }
        int ObjectivesCount { get; }
        int Order { get; }
        IClass RequredClass { get; }
        ICharacter RequiredCharacter { get; }
        /// <summary>
        /// RequiredMission refers to another mission, so missions can form a prerequisite chain.
        /// </summary>
        IBackendMission RequiredMission { get; }
        bool RequiredOpenDoor { get; }
        string Title { get; }
    }
}

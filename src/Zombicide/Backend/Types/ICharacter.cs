/*
 * Identified character made up of static info, a level, hands and a rank.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacter :
        IId
    {
        ICharacterStaticInfo StaticInfo { get; }
        ICharacterLevel Level { get; }
        ICharacterHands Hands { get; }
        ICharacterRank Rank { get; }
    }
}

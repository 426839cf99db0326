/*
 * Possible outcomes of a character gacha reward, ending with the maximum rank being reached.
 */
namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
	public enum UICharactersGachaRewardState
	{
		UnlockCharacter,
		UnlockStar,
		UnlockSkill,
		MaxRankReached
	}
}

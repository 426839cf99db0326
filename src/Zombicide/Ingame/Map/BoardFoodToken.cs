/*
 * Objective token that also carries a food amount set from outside.
 */
namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardFoodToken : BoardObjectiveToken
	{
		public int FoodValue { get; set; }
	}
}

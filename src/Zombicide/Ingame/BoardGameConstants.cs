/*
 * Board layout and naming: tile size, tile scale factor, the board UI sorting layer and the actor
 * tag.
 */
namespace Selrolor.Zombicide.Ingame
{
	public static class BoardGameConstants
	{
		public const int TILE_SIZE = 20;
		public const float TILE_SCALE_FACTOR = 0.9766f;

		public const string SORTING_LAYER_BOARD_UI = "BoardUI";

		public const string TAG_ACTOR = "Actor";
	}
}

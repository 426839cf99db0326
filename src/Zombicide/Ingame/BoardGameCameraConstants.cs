/*
 * Default board camera tuning: size bounded by a minimum of 7 and a maximum of 17 with 10 as the
 * default, plus drag, move and zoom speeds, a move strength and a move speed limit.
 */
namespace Selrolor.Zombicide.Ingame
{
	public static class BoardGameCameraConstants
	{
		public const float CAMERA_DEFAULT_MIN_SIZE = 7f;
		public const float CAMERA_DEFAULT_MAX_SIZE = 17f;
		public const float CAMERA_DEFAULT_SIZE = 10f;
		public const float CAMERA_DEFAULT_DRAG_SPEED = 30f;
		public const float CAMERA_DEFAULT_MOVE_SPEED = 30f;
		public const float CAMERA_DEFAULT_ZOOM_SPEED = 7f;
		public const float CAMERA_DEFAULT_MOVE_STRENGTH = 10f;
		public const float CAMERA_DEFAULT_MOVE_SPEED_LIMIT = 200f;
	}
}

/*
 * Holds the sprites for each body part of one survivor, with left and right pieces and separate
 * down and straight poses for the arms and shoulders.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
	// One asset per survivor, used on the board and in the camp
	public class CharacterInGameSprites : ScriptableObject
	{
		public Sprite arm_down_L;
		public Sprite arm_down_R;
		public Sprite arm_straight_L;
		public Sprite arm_straight_R;
		public Sprite belly;
		public Sprite body;
		public Sprite calf_L;
		public Sprite calf_R;
		public Sprite foot_L;
		public Sprite foot_R;
		public Sprite head;
		public Sprite neck;
		public Sprite shoulder_down_L;
		public Sprite shoulder_down_R;
		public Sprite shoulder_straight_L;
		public Sprite shoulder_straight_R;
		public Sprite thig_L;
		public Sprite thig_R;
	}
}

/*
 * Holds a survivor's body-part SpriteRenderers and fills them from a CharacterInGameSprites set.
 * SetUpBodyParts stores the character id first. It then gives each renderer its matching sprite
 * and shifts its sortingOrder by id times 10, so different characters sit in offset sorting
 * ranges. The arrays for straight arms and shoulders let several renderers share one sprite. The
 * serialized animation controller is exposed through a getter.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{


	public class SurvivorSkeleton :MonoBehaviour
	{
		/// <summary>
		/// This reference is only handed out by GetAnimsController.
		/// </summary>
		[SerializeField]
		private BoardCharacterAnimsController animsController;

		[Header("Body part holders")] 
		[SerializeField] private SpriteRenderer arm_down_L;
		[SerializeField] private SpriteRenderer arm_down_R;
		[SerializeField] private SpriteRenderer[] arm_straight_L;
		[SerializeField] private SpriteRenderer[] arm_straight_R;
		[SerializeField] private SpriteRenderer belly;
		[SerializeField] private SpriteRenderer body;
		[SerializeField] private SpriteRenderer calf_L;
		[SerializeField] private SpriteRenderer calf_R;
		[SerializeField] private SpriteRenderer foot_L;
		[SerializeField] private SpriteRenderer foot_R;
		[SerializeField] private SpriteRenderer head;
		[SerializeField] private SpriteRenderer neck;
		[SerializeField] private SpriteRenderer shoulder_down_L;
		[SerializeField] private SpriteRenderer shoulder_down_R;
		[SerializeField] private SpriteRenderer[] shoulder_straight_L;
		[SerializeField] private SpriteRenderer[] shoulder_straight_R;
		[SerializeField] private SpriteRenderer thig_L;
		[SerializeField] private SpriteRenderer thig_R;

		/// <summary>
		/// SetOrderInLayer reads this value, so it must be set before any renderer is reordered.
		/// </summary>
		private int charId;
		
		/// <summary>
		/// sets up body parts sprites
		/// </summary>
		/// <param name="charaSprites">the parts you want to set up</param>
		/// <param name="id">id of a character, used to setup image layout</param>
		public void SetUpBodyParts(CharacterInGameSprites charaSprites, int id)
		{
			charId = id;
			
			arm_down_L.sprite = charaSprites.arm_down_L;
			SetOrderInLayer(arm_down_L);

			arm_down_R.sprite = charaSprites.arm_down_R;
			SetOrderInLayer(arm_down_R);

			// Every renderer in the array receives the same sprite.
			for (int i = 0; i < arm_straight_L.Length; i++)
			{
				arm_straight_L[i].sprite = charaSprites.arm_straight_L;
				SetOrderInLayer(arm_straight_L[i]);
			}

			for (int i = 0; i < arm_straight_R.Length; i++)
			{
				arm_straight_R[i].sprite = charaSprites.arm_straight_R;
				SetOrderInLayer(arm_straight_R[i]);
			}

			belly.sprite = charaSprites.belly;
			SetOrderInLayer(belly);

			body.sprite = charaSprites.body;
			SetOrderInLayer(body);

			calf_L.sprite = charaSprites.calf_L;
			SetOrderInLayer(calf_L);

			calf_R.sprite = charaSprites.calf_R;
			SetOrderInLayer(calf_R);

			foot_L.sprite = charaSprites.foot_L;
			SetOrderInLayer(foot_L);

			foot_R.sprite = charaSprites.foot_R;
			SetOrderInLayer(foot_R);

			head.sprite = charaSprites.head;
			SetOrderInLayer(head);

			neck.sprite = charaSprites.neck;
			SetOrderInLayer(neck);

			shoulder_down_L.sprite = charaSprites.shoulder_down_L;
			SetOrderInLayer(shoulder_down_L);

			shoulder_down_R.sprite = charaSprites.shoulder_down_R;
			SetOrderInLayer(shoulder_down_R);

			for (int i = 0; i < shoulder_straight_L.Length; i++)
			{
				shoulder_straight_L[i].sprite = charaSprites.shoulder_straight_L;
				SetOrderInLayer(shoulder_straight_L[i]);
			}

			for (int i = 0; i < shoulder_straight_R.Length; i++)
			{
				shoulder_straight_R[i].sprite = charaSprites.shoulder_straight_R;
				SetOrderInLayer(shoulder_straight_R[i]);
			}

			thig_L.sprite = charaSprites.thig_L;
			SetOrderInLayer(thig_L);

			thig_R.sprite = charaSprites.thig_R;
			SetOrderInLayer(thig_R);
		}

		public BoardCharacterAnimsController GetAnimsController()
		{
			return animsController;
		}

		private void SetOrderInLayer(SpriteRenderer toSet)
		{
			// The id offset is added to the current order rather than replacing it, so each call
			// shifts the order again. Example: id 2 moves order 3 to 23, and a second call with id
			// 2 moves it to 43. Id 0 leaves the order unchanged.
			toSet.sortingOrder = charId * 10 + toSet.sortingOrder;
		}
	}
}

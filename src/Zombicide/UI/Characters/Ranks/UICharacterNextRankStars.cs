/*
 * Shows the star count of the rank's next update by turning on the first StarsCount objects and
 * turning off the rest.
 */
namespace Selrolor.Zombicide.UI.Characters.Ranks
{
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;

	public class UICharacterNextRankStars : UIView<ICharacterRank>
	{
		public override void Refresh()
		{
			if (this.Data == null)
			{
				return;
			}

			var rankUpdatable = this.Data as ICharacterRankUpdatable;

			var rankUpdate = rankUpdatable != null
				                 ? rankUpdatable.NextUpdate
				                 : null;

			// No next update counts as zero stars, which hides every image. With 3 stars and 5
			// images, indices 0 to 2 show.
			int starsCount = rankUpdate != null ? rankUpdate.StarsCount : 0;

			for (int i = 0; i < this.images.Length; i++)
			{
				if (this.images[i] != null)
				{
					this.images[i].SetActive(i < starsCount);
				}
			}
		}

		[SerializeField] private GameObject[] images;
	}
}

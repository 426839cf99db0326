/*
 * Shows as many star images as the rank's star count.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using UnityEngine.UI;


namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankStars : UIView<ICharacterRank>
	{
        [SerializeField]
        private GameObject [] images;

		public override void Refresh()
		{
		    if (Data == null)
		        return;

            int stars = Data.StarsCount;

            for (int i = 0; i < images.Length; ++i)
            {
                if (images[i] != null)
                {
                    // Image i is active only while StarsCount is greater than i; for example, 3
                    // stars light images 0 to 2. Null entries are skipped.
                    images[i].SetActive(stars > i);
                }
		    }
        }
	}
}

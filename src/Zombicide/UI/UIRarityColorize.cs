/*
 * Tints every listed shadow effect and graphic with the color of the bound rarity, looked up by
 * the rarity's id. Null entries in either array are skipped.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public class UIRarityColorize : UIView<IRarity>
    {
        #region Serialized properties

        [SerializeField] private Shadow[] effectsToColorize;
        [SerializeField] private MaskableGraphic[] graphicsToColorize;

        #endregion

        #region Override for UIView

        public override void Refresh()
        {
            if(Data == null)
            {
                // With no rarity bound, the existing colors are left as they were.
                return;
            }

            Color rarityColor = UI.Constants.UIRarityConstants.GetRarityColor(Data.Id);

            foreach (var endColorToAssign in effectsToColorize)
            {
                if (endColorToAssign == null)
                {
                    continue;
                }
                // Shadow effects, and Outline effects since Outline derives from Shadow, hold
                // their tint in effectColor rather than color.
                endColorToAssign.effectColor = rarityColor;
            }

            foreach (var graphic in graphicsToColorize)
            {
                if (graphic == null)
                {
                    continue;
                }
                graphic.color = rarityColor;
            }
        }

        #endregion
    }
}

/*
 * On each refresh, tints a graphic with one of the four colors in the temporary table. The color
 * is picked at random rather than taken from the weapon's data, so repeated refreshes can change
 * it.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponRarityColorize : UIWeapon
    {
        [SerializeField]
        private Graphic uiGraphic;

        private static readonly System.Collections.Generic.Dictionary<string, Color> UI_RARITY_COLORS = new System.Collections.Generic.Dictionary<string, Color>
        {
            { "rear", new Color(0f, 0f, 0f) }
        };

        private static readonly Color[] TEMP_UI_RARITY_COLORS = new Color[]
        {
            new Color32(57, 133, 57, 255),
            new Color32(69, 126, 255, 255),
            new Color32(217, 40, 217, 255),
            new Color32(246, 179, 32, 255),
        };

        public override void Refresh()
        {
            base.Refresh();
            

            if (uiGraphic != null)
            {
                // Random.Range with integer bounds excludes the upper bound, so the index runs
                // from 0 to 3.
                uiGraphic.color = UIWeaponRarityColorize.TEMP_UI_RARITY_COLORS[UnityEngine.Random.Range(0, TEMP_UI_RARITY_COLORS.Length)];
            }
        }

        /// <summary>
        /// If no graphic is assigned, the first Graphic on this object or its children is used.
        /// </summary>
        private void Awake()
        {
            if (uiGraphic == null)
            {
                uiGraphic = GetComponentInChildren<Graphic>();
            }
        }
    }
}

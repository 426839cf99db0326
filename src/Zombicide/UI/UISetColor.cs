/*
 * When the inherited action runs, sets every graphic in the serialized array to one serialized
 * color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public class UISetColor : UIAction
    {
        [SerializeField]
        Graphic[] graphics;
        [SerializeField]
        Color color = Color.white;

        protected override void Execution()
        {
            for (int i = graphics.Length-1; i >= 0; i--)
            {
                var graphic = graphics[i];
                // Empty slots in the array are skipped.
                if (graphic != null)
                {
                    graphic.color = color;
                }
            }
        }
    }
}

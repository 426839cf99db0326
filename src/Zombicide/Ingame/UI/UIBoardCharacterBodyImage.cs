/*
 * Shows the installed character's body image from its static info. The current sprite is kept when
 * there is no image component, no data, or static info of another type.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterBodyImage : UIImageView<IBoardCharacter>
    {
        public override void Refresh()
        {
            if (null == UIImage)
            {
                return;
            }
            
            if (null == Data)
            {
                return;
            }

            BoardCharacterStaticInfo staticInfo = Data.StaticInfo as BoardCharacterStaticInfo;
            if (null == staticInfo)
            {
                return;
            }

            UIImage.sprite = staticInfo.BodyImage;
        }
    }
}

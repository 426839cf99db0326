/*
 * Loads a character's portrait, or its shadow version, from resources by character Id.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterImage : UIResourcesImageView<ICharacterStaticInfo>
    {
	    /// <summary>
	    /// This is chosen in the inspector; any value other than normal selects the shadow image.
	    /// </summary>
	    [SerializeField] private Type _type;
        
        protected override string GetImagePath()
        {
		    // An empty path is returned when there is no data.
		    if (Data == null)
                return string.Empty;
           
            if (_type == Type.normal)
                return UICharactersConstants.GetCharacterIamgeUri(Data.Id);
            else
                return UICharactersConstants.GetCharacterShadowImageUri(Data.Id);

        }
        
        private enum Type
        {
            normal,
            shadow
        }
    }
}

/*
 * Gives the base resources image view the path of a weapon's side-view picture, which it reads
 * from the static info properties.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.UI.Buildings
{
	public class UIWeaponGraphic : UIResourcesImageView<IWeaponStaticInfo>
	{
		protected override string GetImagePath()
		{
			// With no static info installed the path is empty, and no property lookup is made.
			return Data != null ? 
                BackendHelpers.GetStringSafely(Data.Properties, "side_view_image") : 
                string.Empty;
		}
	}

}

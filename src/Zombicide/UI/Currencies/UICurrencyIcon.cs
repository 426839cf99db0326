/*
 * Chooses the resource path for a currency's icon. No data gives an empty path, and
 * character-group currencies always use the character currency icon. Other groups use the normal
 * or the big currency icon, depending on the serialized type.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Constants;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Currencies
{
	public class UICurrencyIcon : UIResourcesImageView<ICurrency>
	{
		protected override string GetImagePath()
		{
			if (base.Data == null)
			{
				return string.Empty;
			}
			if (this.type == UICurrencyIcon.Type.normal)
			{
				return (base.Data.Group != ConstantsCurrencies.Group.characters) ? UICurrenciesConstants.GetCurrencyIconUri(base.Data.Id) : UICharactersConstants.GetCharacterCurrencyIconUri(base.Data.Id);
			}
			return (base.Data.Group != ConstantsCurrencies.Group.characters) ? UICurrenciesConstants.GetCurrencyBigIconUri(base.Data.Id) : UICharactersConstants.GetCharacterCurrencyIconUri(base.Data.Id);
		}

		[SerializeField]
		private UICurrencyIcon.Type type;

		private enum Type
		{
			normal,
			big
		}
	}
}

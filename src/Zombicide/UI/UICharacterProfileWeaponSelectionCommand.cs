/*
 * Promised command that equips Weapon into one hand slot of Character. GetPromise picks the right
 * or left backend hand slot by Hand and returns that slot's SetItem promise, and GetContext
 * supplies the selected view's instance. The caller fills in the properties before executing, as
 * UIWeaponSelection does.
 */
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;
using Selrolor.Zombicide.UI.DB;
using RSG;
using System;

namespace Selrolor.Zombicide.UI
{
	public sealed class UICharacterProfileWeaponSelectionCommand : UIDbPromisedAction
	{
		public ICharacter Character { get; set; }
		public Hand Hand { get; set; }
		public IUIDataSetElementView View { get; set; }
		public IWeapon Weapon { get; set; }

		protected override UnityEngine.Object GetContext()
		{
			return (View != null) ? View.Instance : null;
		}

		protected override IPromise GetPromise()
		{
			IBackendCharacterHands hands = (Character != null && Character.Hands != null) ? Character.Hands as IBackendCharacterHands : null;
			// A missing character, missing hands, or hands that are not the backend type give a
			// rejected promise instead of a thrown exception.
			if (hands == null)
			{
				return Promise.Rejected(new NullReferenceException("Character hands is not defined"));
			}
			// Any Hand value other than Right selects the left slot.
			BackendCharacterHandSlot slot = (Hand == Hand.Right) ? hands.RightHand : hands.LeftHand;
			return slot.SetItem(Weapon);
		}
	}
}

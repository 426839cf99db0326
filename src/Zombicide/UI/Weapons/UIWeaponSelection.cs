/*
 * Controls the weapon-choice window for one hand of a character. Show stores the character and
 * hand, signals that selection is possible, raises a property change, moves the pointer triangle
 * beside the chosen hand and opens the window. Each element view gets the weapon, its level, its
 * static info and its character-weapon form installed in its children. Selecting an element fills
 * the equip command with the stored character, the hand, the view and the weapon, then executes
 * it.
 */
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;
using Selrolor.Zombicide.UI.Lists;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Weapons
{
	public class UIWeaponSelection : UIDataSetController<IWeapon>
	{
		private ICharacter character;
		private Hand hand;
		[SerializeField] private UICharacterProfileWeaponSelectionCommand onElementSelect;
		[SerializeField] private UnityEvent onSelectionPossible;
		[SerializeField] private UnityEvent onSelectionImpossible;
		[SerializeField] private Transform uiTriangle;
		[SerializeField] private Transform uiLeftHandTrianglePosition;
		[SerializeField] private Transform uiRightHandTrianglePosition;

		public override void OnElementAction(IUIDataSetElementAction action)
		{
			base.OnElementAction(action);
			if (null == onElementSelect)
			{
				return;
			}
			UIListItemSelectAction selectAction = action as UIListItemSelectAction;
			if (null == selectAction)
			{
				return;
			}
			// Only list select actions that carry an IWeapon reach the command; any other action
			// stops after the base handling.
			IWeapon weapon = (selectAction.Data != null) ? (selectAction.Data.Data as IWeapon) : null;
			if (weapon == null)
			{
				return;
			}
			onElementSelect.Character = character;
			onElementSelect.Hand = hand;
			onElementSelect.View = selectAction.Data;
			onElementSelect.Weapon = weapon;
			onElementSelect.Execute();
		}

		public override void OnElementInstantiate(IUIDataSetElementView view)
		{
			base.OnElementInstantiate(view);
			IWeapon weapon = view.Data as IWeapon;
			UIContainer<IWeapon>.InstallInChildren(view.Instance, weapon);
			UIContainer<IWeaponLevel>.InstallInChildren(view.Instance, (weapon == null) ? null : weapon.Level);
			UIContainer<IWeaponStaticInfo>.InstallInChildren(view.Instance, (weapon == null) ? null : weapon.StaticInfo);
			// A plain weapon that is not an ICharacterWeapon gives null here, so those views
			// receive null.
			UIContainer<ICharacterWeapon>.InstallInChildren(view.Instance, weapon as ICharacterWeapon);
		}

		public void Show(Hand hand, ICharacter character)
		{
			this.character = character;
			this.hand = hand;
			onSelectionPossible.Invoke();
			NotifyPropertyChanged(string.Empty);
			// Any hand other than Right puts the triangle at the left-hand position.
			Transform transform = ((hand == Hand.Right) ? uiRightHandTrianglePosition : uiLeftHandTrianglePosition);
			if (null != uiTriangle && null != transform)
			{
				uiTriangle.position = transform.position;
			}
			// Requires a UIWindowComponent on this same object.
			base.GetComponent<UIWindowComponent>().Open();
		}
	}
}

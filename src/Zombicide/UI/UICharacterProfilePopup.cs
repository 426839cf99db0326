/*
 * Forwards a profile state to the attached multi-event component, keyed by the enum value's name
 * as text. It does nothing when no component is set.
 */
using Selrolor.Zombicide.Events;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterProfilePopup : MonoBehaviour
    {
        [SerializeField] private MultipleBasicEvents _multiEvents;

        public void SetProfileState(CharacterProfileState state)
        {
            if(_multiEvents != null)
            {
                _multiEvents.Execute(state.ToString());
            }
        }
    }
}

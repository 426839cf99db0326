/*
 * Marker component for the pointer prefab that a tutorial step can show.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialPointer : MonoBehaviour
    {
    }
}

/*
 * Marker component for the NPC prefab that a tutorial step references.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialNPC : MonoBehaviour
    {
    }
}

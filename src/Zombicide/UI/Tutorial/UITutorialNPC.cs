using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> The character icon shown next to the tutorial message (prefab of a step). </summary>
    public class UITutorialNPC : MonoBehaviour
    {
    }
}

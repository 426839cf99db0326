using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> The pointer (hand, arrow) placed over the target of a tutorial step (prefab of a step). </summary>
    public class UITutorialPointer : MonoBehaviour
    {
    }
}

/*
 * Empty component that declares no fields or methods of its own.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Tools
{
    public class EditorRunInBackground : MonoBehaviour
    {
    }
}

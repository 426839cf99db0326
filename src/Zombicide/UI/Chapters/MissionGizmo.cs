/*
 * Draws the "mission" icon as an editor gizmo at this object's position in the Scene view.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class MissionGizmo : MonoBehaviour
    {
        private const string GIZMO_ASSET_NAME = "mission";

        private void OnDrawGizmos()
        {
            Gizmos.DrawIcon(transform.position, GIZMO_ASSET_NAME);
        }
    }
}

/*
 * Moves this object up to its grandparent and, for UI elements, makes it the first sibling so it
 * draws behind the others.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassBloodBehindAction : UIAction
    {
        protected override void Execution()
        {
            transform.SetParent(transform.parent.parent);
            if(transform as RectTransform != null)
            {
                (transform as RectTransform).SetAsFirstSibling();
            }
        }
    }
}

/*
 * Shows or hides the injected camp object according to the inspector flag when executed.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Camp
{
    public class ActivateCampAction : BasicAction
    {
        [Inject (Id = "camp_object_transform")]
        private Transform camp;

        [SerializeField] private bool activate;
        
        public override void Execute()
        {
            // The camp binding may be absent, and execution then does nothing.
            if (null == camp)
            {
                return;
            }
            
            camp.gameObject.SetActive(activate);
        }
    }
}

/*
 * Tutorial target whose id is the serialized value set in the Inspector.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialTargetStatic : UITutorialTarget
    {
        [SerializeField]
        private string id;

        public override string Id { get { return id; } }
    }
}

/*
 * Tutorial target for an action button, identified by the name of its ActionType value, such as
 * "Move".
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
    public class UITutorialTargetDynamicActionButton : UITutorialTarget<ActionType>
    {
        protected override string GetId(ActionType value)
        {
            return value.ToString();
        }
    }
}

/*
 * Displays the restarter's last exception message, using the exception's ToString when Message is
 * null. It formats null when there is no error.
 */
using Selrolor.Zombicide.Loading;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.Loading
{
    public class UIProjectRestarterError : UITextView<ProjectRestarter>
    {   
        [Inject]
        public override void Install([Inject(Optional = true)] ProjectRestarter value)
        {
            base.Install(value);
        }

        public override void Refresh()
        {
            if(UIText != null)
            {
                UIText.Format(Data != null && Data.LastExecption != null ? Data.LastExecption.Message ?? Data.LastExecption.ToString() : null);
            }
        }
    }
}

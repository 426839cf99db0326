/*
 * Fills a not-enough-space message with the required and available sizes from the restarter's last
 * exception. Both sizes are formatted by NotEnoughFreeSpaceException.FormatSpaceSize.
 */
using Selrolor.Zombicide.Loading;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.Loading
{
    public class UIProjectRestarterNotEnoughFreeSpaceError : UITextView<ProjectRestarter>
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
                // Any other exception type, or no exception, leaves this null, and both sizes are
                // then formatted from 0.
                var restartException = Data != null ? Data.LastExecption as NotEnoughFreeSpaceException : null;
                var requredSpace = NotEnoughFreeSpaceException.FormatSpaceSize(restartException != null ? restartException.RequredSpace : 0UL);
                var availableSpace = NotEnoughFreeSpaceException.FormatSpaceSize(restartException != null ? restartException.AvailableSpace : 0UL);
                UIText.Format(requredSpace, availableSpace);
            }
        }
    }
}

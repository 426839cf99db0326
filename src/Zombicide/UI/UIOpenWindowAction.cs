/*
 * Opens the window chosen by _windowId through the windows manager. When ignoreWindowAvailability
 * is set it calls Open directly; otherwise it goes through OpenIfAvailable.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIOpenWindowAction : UIAction
    {
	    [SerializeField] private UIWindowID _windowId;
	    [SerializeField] private bool ignoreWindowAvailability;

	    protected override void Execution()
	    {
		    UIWindowsManager instance = UIWindowsManager.Instance;
		    if (null != instance)
		    {
			    if (ignoreWindowAvailability)
			    {
				    instance.Open(_windowId);
			    }
			    else
			    {
				    instance.OpenIfAvailable(_windowId);
			    }
		    }
	    }
    }
}

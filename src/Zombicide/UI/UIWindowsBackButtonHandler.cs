/*
 * Handles the Escape key for the window system. Each frame it checks for Escape and returns early
 * while an overriding back button exists or a tutorial step is displayed. Otherwise it closes the
 * manager's current window, unless that window ignores closing. When no window is current, it runs
 * the extra actions that the window manager assigns after it adds this component.
 */
using UnityEngine;
using Selrolor.Zombicide.Types;
using Zenject;

namespace Selrolor.Zombicide.UI
{
    public class UIWindowsBackButtonHandler : MonoBehaviour
    {
        public BasicAction[] ExtraActions { get; set; }

        TutorialManager _tutorialManager;

        void Start()
        {
            DiContainer container = Zenject.ZenjectLocator.GetContainer(this);
            // The tutorial manager is resolved once. With no container it stays null, and the
            // tutorial check is then skipped on every key press.
            _tutorialManager = container == null ? null : container.TryResolve<TutorialManager>();
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !UIOverridingBackButton.AnyOverridingButtons())
            {
                if (_tutorialManager == null || _tutorialManager.CurrentlyDisplayedStep == null)
                {
                    UIWindowsManager manager = UIWindowsManager.Instance;
                    if (null == manager || null == manager.CurrentWindow)
                    {
                        // Runs every extra action in array order, and only when no manager exists
                        // or no window is current.
                        foreach (var action in ExtraActions)
                        {
                            action.Execute();

                        }
                    }
                    else if (!manager.CurrentWindow.WindowController.IgnoreClosing)
                    {
                        // Closing goes through the manager so its window list, stacking and events
                        // stay consistent.
                        manager.Close(manager.CurrentWindow.Id);
                    }
                }
            }
        }
    }
}

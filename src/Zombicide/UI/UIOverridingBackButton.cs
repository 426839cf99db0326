/*
 * Lets the Escape key press a particular Button. Every enabled instance registers in a static
 * list, and only the most recently enabled one clicks its button, and only while no tutorial step
 * is displayed. AnyOverridingButtons tells other code whether any such override is active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Selrolor.Zombicide.UI
{
    [RequireComponent(typeof(Button))]
    public class UIOverridingBackButton : MonoBehaviour
    {
	    private TutorialManager _tutorialManager;
	    private Button relatedButton;
	    /// <summary>
	    /// Entries are appended in enable order and removed on disable, so the last entry is the
	    /// newest active override.
	    /// </summary>
	    private static List<UIOverridingBackButton> buttons = new List<UIOverridingBackButton>();
	    
        public static bool AnyOverridingButtons()
	    {
		    return buttons.Count > 0;
	    }

        private void Awake()
        {
	        relatedButton = GetComponent<Button>();
	        DiContainer container = ZenjectLocator.GetContainer(this);
	        _tutorialManager = container?.TryResolve<TutorialManager>();
        }

        private void OnEnable()
        {
	        buttons.Add(this);
        }

        private void OnDisable()
        {
	        buttons.Remove(this);
        }

        private void Update()
        {
	        if (Input.GetKeyDown(KeyCode.Escape))
	        {
		        if (_tutorialManager == null || _tutorialManager.CurrentlyDisplayedStep == null)
		        {
			        if (buttons.Last() == this)
			        {
				        relatedButton.onClick.Invoke();			        
			        }
		        }
	        }
        }
    }
}

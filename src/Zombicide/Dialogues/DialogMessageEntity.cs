/*
 * Shows or hides a message object and raises inspector-set events around it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Dialogues
{
  public class DialogMessageEntity : MonoBehaviour
  {
    [SerializeField]
    private UnityEvent onShow;

    [SerializeField]
    private UnityEvent onHide;

    public bool IsShown { get; private set; }

    public void Show()
    {
      this.IsShown = true;
      this.gameObject.SetActive(true);
      // In both Show and Hide the listeners run while the object is still active.
      this.onShow.Invoke();
    }

    public void Hide()
    {
      this.IsShown = false;
      this.onHide.Invoke();
      this.gameObject.SetActive(false);
    }
  }
}

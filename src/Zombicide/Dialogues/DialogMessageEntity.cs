using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Dialogues
{
  /// <summary>
  /// Part of a dialog message (bubble, character) shown while its message is displayed
  /// </summary>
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

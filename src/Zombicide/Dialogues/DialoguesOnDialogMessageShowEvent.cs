/*
 * Runs this UI event's actions when the dialogues manager shows the message this component holds
 * as data. The manager comes from injection, the inspector or the nearest parent. The listener is
 * added on Awake and removed on destroy.
 */
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Dialogues
{
  public sealed class DialoguesOnDialogMessageShowEvent : UIEvent<IBackendDialogMessage>
  {
    [Zenject.Inject]
    [SerializeField]
    private DialoguesManager dialoguesManager;

    private void OnMessageShow()
    {
      if(this.dialoguesManager == null)
      {
        return;
      }

      // The manager sets Message before raising the show event, so only the component bound to the
      // new message executes.
      if(this.dialoguesManager.Message != this.Data)
      {
        return;
      }

      this.Execute();
    }

    private void Awake()
    {
      if(this.dialoguesManager == null)
      {
        this.dialoguesManager = this.GetComponentInParent<DialoguesManager>();
      }

      if(this.dialoguesManager != null)
      {
        this.dialoguesManager.OnMessageShow.AddListener(this.OnMessageShow);
      }
    }

    private void OnDestroy()
    {
      if(this.dialoguesManager != null)
      {
        this.dialoguesManager.OnMessageShow.RemoveListener(this.OnMessageShow);
      }
    }
  }
}

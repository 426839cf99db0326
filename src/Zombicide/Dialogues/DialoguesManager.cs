/*
 * Plays a backend dialog one message at a time. Show starts enumerating the dialog's messages,
 * each Next hides the current message and shows the following one, and running out of messages
 * hides the whole dialog. Showing a message can instantiate a prefab named by the message, and it
 * feeds the message to the bubble and character elements bound to the message's character
 * position. The four UnityEvents mark the dialog and message transitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Dialogues
{
  public class DialoguesManager : MonoBehaviour
  {
    public IBackendDialog Dialog { get; private set; }
    public IBackendDialogMessage Message { get; private set; }
    public Transform PrefabInstance { get; private set; }

    /// <summary>
    /// Pairs a scene entity with the character position it serves; only elements matching a
    /// message's position receive that message.
    /// </summary>
    [Serializable]
    public struct DialogMessageElement
    {
      public DialogMessageEntity Entity;
      public BackendDialogMessageElementPositionType PositionType;
    }

    [Serializable]
    public struct DialogMessageElements
    {
      [SerializeField]
      private DialogMessageElement[] bubbles;
      [SerializeField]
      private DialogMessageElement[] characters;

      /// <summary>
      /// Union drops duplicates, so an element listed identically in both arrays is visited once.
      /// </summary>
      public IEnumerable<DialogMessageElement> GetElements()
      {
        return this.bubbles.Union(this.characters);
      }

      public IEnumerable<DialogMessageElement> GetElements(BackendDialogMessageElementPositionType positionType)
      {
        IEnumerable<DialogMessageElement> b = this.bubbles.Where(element => element.PositionType == positionType);
        IEnumerable<DialogMessageElement> c = this.characters.Where(element => element.PositionType == positionType);
        return b.Union(c);
      }
    }

    [SerializeField]
    private DialogMessageElements elements;
    [SerializeField]
    private Transform prefabPosition;

    [SerializeField]
    private UnityEvent onShow;
    public UnityEvent OnShow { get { return this.onShow; } }

    [SerializeField]
    private UnityEvent onMessageShow;
    public UnityEvent OnMessageShow { get { return this.onMessageShow; } }

    [SerializeField]
    private UnityEvent onMessageHide;
    public UnityEvent OnMessageHide { get { return this.onMessageHide; } }

    [SerializeField]
    private UnityEvent onHide;
    public UnityEvent OnHide { get { return this.onHide; } }

    /// <summary>
    /// Enumerator over the current dialog's messages; it stays null until the first Show, so Next
    /// does nothing before then.
    /// </summary>
    private IEnumerator<IBackendDialogMessage> messages;

    /// <summary>
    /// Seconds to wait before showing a new speaker who takes the same position as the previous
    /// one.
    /// </summary>
    [SerializeField]
    private float characterSwitchTime = 0.3f;

    public void Show(IBackendDialog dialog)
    {
      if(dialog == null)
      {
        return;
      }

      // Showing the dialog already on screen does nothing; a different dialog replaces the current
      // one after that one is hidden.
      if(dialog == this.Dialog)
      {
        return;
      }

      if(this.Dialog != null)
      {
        this.Hide();
      }

      this.Dialog = dialog;

      this.onShow.Invoke();

      this.messages = this.Dialog.Messages.GetEnumerator();
      this.Next();
    }

    public void Next()
    {
      if(this.messages == null)
      {
        return;
      }

      // Captured before HideMessage clears Message, so the outgoing message can be compared with
      // the next one.
      var lastMessage = this.Message;

      if(this.Message != null)
      {
        this.HideMessage();
      }

      if(this.messages.MoveNext())
      {
        var currentMessage = this.messages.Current;

        // A different character in the same position waits characterSwitchTime on unscaled time
        // before appearing; with 0.3, the new speaker appears 0.3 seconds after the old one was
        // hidden.
        if(lastMessage != null
          && lastMessage.CharacterPosition == currentMessage.CharacterPosition
          && lastMessage.Character != currentMessage.Character)
        {
          DOVirtual.DelayedCall(this.characterSwitchTime, () => this.ShowMessage(this.messages.Current), true);
        }
        else
        {
          this.ShowMessage(this.messages.Current);
        }
      }
      else
      {
        this.Hide();
      }
    }

    public void Hide()
    {
      if(this.Dialog == null)
      {
        return;
      }

      if(this.Message != null)
      {
        this.HideMessage();
      }

      // Clears whatever was instantiated under each bubble and character entity before reporting
      // the dialog as hidden.
      foreach(var element in this.elements.GetElements())
      {
        Selrolor.Zombicide.UI.UIDisposable.DisposeChildren(element.Entity);
      }

      this.onHide.Invoke();
      this.Dialog = null;
    }

    private void ShowMessage(IBackendDialogMessage message)
    {
      if(message == null)
      {
        return;
      }

      if(message == this.Message)
      {
        return;
      }

      if(this.Message != null)
      {
        this.HideMessage();
      }

      this.Message = message;

      // An empty prefab name, or a name that loads nothing, skips the prefab but still shows the
      // position elements.
      if(!string.IsNullOrEmpty(this.Message.Prefab))
      {
        var asset = Selrolor.Zombicide.AssetBundles.AssetBundleHelpers.LoadAsset<Transform>(this.Message.Prefab);

        if(asset != null)
        {
          this.PrefabInstance = new Selrolor.Zombicide.Types.InstantiationSlot()
          {
            prefab = asset,
            parent = this.prefabPosition
          }.Instantiate();

          // The message is installed as the prefab's data before its DialogMessageEntity children
          // are shown.
          UIContainer<IBackendDialogMessage>.Install(this.PrefabInstance, this.Message);

          var entities = this.PrefabInstance.GetComponentsInChildren<DialogMessageEntity>();

          foreach(var entity in entities)
          {
            entity.Show();
          }
        }
      }

      foreach(var element in this.elements.GetElements(this.Message.CharacterPosition))
      {
        UIContainer<IBackendDialogMessage>.Install(element.Entity, this.Message);
        element.Entity.Show();
      }

      this.onMessageShow.Invoke();
    }

    private void HideMessage()
    {
      if(this.Message == null)
      {
        return;
      }

      // Invoked first, while Message still holds the outgoing message, because the hide listeners
      // compare Message with their own data.
      this.onMessageHide.Invoke();

      if(this.PrefabInstance != null)
      {
        var entities = this.PrefabInstance.GetComponentsInChildren<DialogMessageEntity>();

        foreach(var entity in entities)
        {
          entity.Hide();
        }

        UnityEngine.Object.Destroy(this.PrefabInstance.gameObject);
      }

      foreach(var element in this.elements.GetElements(this.Message.CharacterPosition))
      {
        element.Entity.Hide();
      }

      this.Message = null;
    }

    private void Start()
    {
      // Without a configured anchor, message prefabs are parented to this object.
      if(this.prefabPosition == null)
      {
        this.prefabPosition = this.transform;
      }
    }
  }
}

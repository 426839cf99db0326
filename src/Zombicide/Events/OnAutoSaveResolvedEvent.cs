/*
 * Executes the event each time the board game's auto-save manager resolves a save. With no
 * controller or manager at Start it never subscribes, and OnDestroy only unsubscribes from a
 * manager it found.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class OnAutoSaveResolvedEvent : Selrolor.Zombicide.Types.BasicEvent
  {
    private AutoSaveManager autoSaveManager;

    private void OnDestroy()
    {
      if(this.autoSaveManager == null)
      {
        return;
      }

      this.autoSaveManager.OnSaveResolved -= this.Execute;
    }

    private void Start()
    {
      if(this.autoSaveManager == null)
      {
        this.autoSaveManager = (Selrolor.Zombicide.Ingame.BoardGameController.Instance != null ? Selrolor.Zombicide.Ingame.BoardGameController.Instance.AutoSaveManager : null);
      }

      if(this.autoSaveManager == null)
      {
        return;
      }

      this.autoSaveManager.OnSaveResolved += this.Execute;
    }
  }
}

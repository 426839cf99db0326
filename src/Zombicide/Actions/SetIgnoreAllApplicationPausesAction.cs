/*
 * Copies the serialized ignore-pauses flag onto the injected project reconnector when the action
 * runs, and does nothing when no reconnector was injected.
 */
using Selrolor.Zombicide.Loading;
using UnityEngine;

namespace Selrolor.Zombicide.Actions
{
  public class SetIgnoreAllApplicationPausesAction : Selrolor.Zombicide.Types.BasicAction
  {
    [SerializeField]
    private bool ignoreAllApplicationPauses;

    [Zenject.Inject]
    private ProjectReconnector projectReconnecter;

    protected override void Execution()
    {
      if(this.projectReconnecter == null)
      {
        return;
      }

      this.projectReconnecter.IgnoreAllApplicationPauses = this.ignoreAllApplicationPauses;
    }
  }
}

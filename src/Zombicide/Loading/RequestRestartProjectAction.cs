/*
 * Requests a project restart through the static restarter, attaching an ApplicationException when
 * restartWithError is set and null otherwise.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
  public sealed class RequestRestartProjectAction : UIAction
  {
    [SerializeField]
    private bool restartWithError;

    protected override void Execution()
    {
      var e = this.restartWithError ? new System.ApplicationException("Controlled restart request") : null;
      ProjectRestarter.RequestRestart(e);
    }
  }
}

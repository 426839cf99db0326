/*
 * A non-critical promised loading step that makes no connection check. It logs a warning and hands
 * back an already resolved promise, so the step always completes at once.
 */
using Selrolor.Zombicide.UI.DB;
using RSG;

namespace Selrolor.Zombicide.Loading
{
  public sealed class CheckInternetConnectionPromisedAction : UIDbPromisedAction
  {
    [Zenject.Inject]
    private InternetConnection internetConnection;

#pragma warning disable 0414
    [UnityEngine.SerializeField]
    private bool checkReachabilitOnly = true;
#pragma warning restore 0414

    protected override bool IsCriticalAction()
    {
      return false;
    }

    protected override IPromise GetPromise()
    {
      UnityEngine.Debug.LogWarning("[NoPlaylive] Checking Internet connection is disabled");
      return Promise.Resolved();
    }
  }
}

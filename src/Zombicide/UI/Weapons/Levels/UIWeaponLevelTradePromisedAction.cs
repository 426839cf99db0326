/*
 * Trade action for weapon level updates that allows only one regular update at a time. Before
 * delegating to the base execution, it scans every weapon; if another weapon's level update is
 * pending or delivered, it fires the not-allowed event instead. Speedup trades and trades other
 * than updates skip the scan.
 */
namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    using Selrolor.Zombicide.Backend;
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.Tools;

    public class UIWeaponLevelTradePromisedAction : UI.DB.Trading.UIDbTradePromisedAction<IWeaponLevel>
    {
        protected override void Execution()
        {
            if (Data == null)
            {
                return;
            }

            if (TradeOperation == TradeOperation.Update && TradeMode == TradeMode.Regular)
            {           
    	        var backendManager = Singleton<BackendManager>.Instance;

                if (null == backendManager)
                {
                    return;
                }

                var weapons = backendManager.Data.Weapons.Values;
                foreach (var weapon in weapons)
                {
                    var levelUpdatable = weapon.Level as IUpdatable;
                    if (levelUpdatable == null)
                    {
                        return;
                    }

                    // The level being traded is skipped so that its own state cannot block it.
                    if (levelUpdatable == Data as IUpdatable)
                    {
                        continue;
                    }

                    var status = levelUpdatable.GetUpdateState().Status;
                    if (status == TradeStatus.Pending || status == TradeStatus.Delivered)
                    {
                        // Execution stops here, so base.Execution does not run for this request.
                        onExecutionNotAllowed.Invoke();
                        return;
                    }
                }
            }

    	    base.Execution();
        }
        
    	protected override bool IsResolvableRejectableInInactiveState()
    	{
    		return true;
    	}
    }
}

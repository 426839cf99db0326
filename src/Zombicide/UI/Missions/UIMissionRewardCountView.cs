/*
 * A text view of a reward count. Currency counts are rewrapped as IId counts so one view serves
 * both, and Refresh formats Count through UINumbersConverter after the base refresh.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardCountView : UITextView<BackendItemCount<IId>>, IUIContainer<BackendItemCount<ICurrency>>, IUIContainer
    {
        void IUIContainer<BackendItemCount<ICurrency>>.Install(BackendItemCount<ICurrency> value)
        {
            Install(new BackendItemCount<IId>() { Item = value.Item, Count = value.Count });
        }

        public override void Refresh()
        {
            base.Refresh();
            
            if (UIText != null)
            {
                UIText.Format(UINumbersConverter.Convert(Data.Count));
            }
        }
    }
}

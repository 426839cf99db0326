/*
 * Resources prefab view whose path is the layout's HeaderPrefab. The path is an empty string when
 * the layout or the value is null.
 */
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI.Promopacks
{
    public class UIPromopackBigHeaderPrefab : UIResourcesPrefabView<IBackendUILayoutPromopack>
    {
        protected override string GetImagePath() {
            return Data?.HeaderPrefab ?? string.Empty;
        }
    }
}

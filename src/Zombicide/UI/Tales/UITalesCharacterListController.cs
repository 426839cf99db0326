/*
 * When the data set creates an element view, runs the base setup and then installs that element's
 * character into the view's children. The element data is cast to the tales list item type, and
 * its Character may be null.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.Tales
{
    public sealed class UITalesCharacterListController : UIDataSetController<UITalesCharacterListItemData>
    {
        #region Overrides of UIDataSetController<UITalesCharacterListItemData>

        public override void OnElementInstantiate(IUIDataSetElementView view)
        {
            base.OnElementInstantiate(view);

            UIContainer<ICharacter>.InstallInChildren(view.Instance, (view.Data as UITalesCharacterListItemData).Character);
        }

        #endregion
    }
}

/*
 * Tutorial target for data-set element views, identified by their Index.
 */
using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialTargetDynamicListItem : UITutorialTarget<IUIDataSetElementView>
    {
        /// <summary>
        /// A null view gives an empty id; index 3 gives "3".
        /// </summary>
        protected override string GetId(IUIDataSetElementView value)
        {
            return value != null ? value.Index.ToString() : string.Empty;
        }
    }
}

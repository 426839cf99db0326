/*
 * Data set element view that also records the template name its instance came from, so the list
 * can return the instance to the matching pool.
 */
using UnityEngine;

using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.Lists
{
    public class UIListViewItem : UIDataSetElementView
    {
        public string Template { get; private set; }

        public UIListViewItem(object data, int index, Transform instance, IUIDataSetView parent, string template)
            : base(data, index, instance, parent)
        {
            this.Template = template;
        }
    }
}

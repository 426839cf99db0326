/*
 * Read-only description of one element of a data set: its source object, its index, its Transform
 * instance and the owning set view, all set once in the constructor.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.DataSets
{
    public class UIDataSetElementView : IUIDataSetElementView
    {
        public object Data { get; private set; }
        public int Index { get; private set; }
        public Transform Instance { get; private set; }
        public IUIDataSetView Parent { get; private set; }

        public UIDataSetElementView(object data, int index, Transform instance, IUIDataSetView parent)
        {
            Data = data;
            Index = index;
            Instance = instance;
            Parent = parent;
        }
    }
}

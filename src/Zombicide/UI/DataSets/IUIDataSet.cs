using System.Collections;

namespace Selrolor.Zombicide.UI.DataSets
{
    /// <summary>
    /// Generic user interface data set: the elements a list view shows, one item each
    /// </summary>
    public interface IUIDataSet : IEnumerable
    {
    }
}

/*
 * Marker for UI data collections; it adds nothing to IEnumerable.
 */
using System.Collections;

namespace Selrolor.Zombicide.UI.DataSets
{
    public interface IUIDataSet : IEnumerable
    {
    }
}

// Stand-in for UnityEngine.UI (Unity UI): Toggle, a Selectable (nothing reads or sets its state).
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
    }
}

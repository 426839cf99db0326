using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary>
    /// Tutorial target bound to IBackendMission values; it adds no members.
    /// </summary>
    public class UITutorialTargetDynamicMission : UITutorialTarget<IBackendMission>
    {
    }
}

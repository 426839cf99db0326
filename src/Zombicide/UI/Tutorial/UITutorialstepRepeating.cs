/*
 * Conditions under which a tutorial step is shown again.
 */
namespace Selrolor.Zombicide.UI.Tutorial
{
    public enum UITutorialStepRepeating
    {
        Always,
        IfNotFinished,
        IfNotStarted
    }
}

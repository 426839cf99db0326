/*
 * Tutorial target whose id is set from code; while the object is active, SetId reports the old id
 * as disabled and the new one as enabled.
 */
namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialTargetManual : UITutorialTarget
    {
        private string id = string.Empty;

        public override string Id => id;

        public void SetId(string value)
        {
            // The same id triggers neither notifications nor a path reset.
            if (string.Equals(value, id))
            {
                return;
            }

            if (gameObject.activeInHierarchy)
            {
                NotifyTargetDisabled(Id);
            }

            id = value;
            ResetPaths();

            if (gameObject.activeInHierarchy)
            {
                NotifyTargetEnabled(Id);
            }
        }
    }
}

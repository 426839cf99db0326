/*
 * Shows a weapon stat as text alongside an icon image. When the weapon belongs to a character, the
 * character is added as a sender on install and removed on uninstall. If no icon was assigned,
 * Start looks for one.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponStat : UITextView<IWeapon>
{
    [SerializeField]
    private Image uiIcon;
    public Image UIIcon
    {
        get { return this.uiIcon; }
        // Ignores reassignment of the same image; otherwise it asks for a refresh through
        // RefreshOnlyWhenEnabledAndStarted.
        set
        {
            if (value == this.uiIcon)
            {
                return;
            }
            this.uiIcon = value;
            this.RefreshOnlyWhenEnabledAndStarted();
        }
    }

    protected override void OnInstall(IWeapon value)
    {
        base.OnInstall(value);
        if (Data is ICharacterWeapon castedWeapon && castedWeapon.Character != null)
        {
            this.AddSender(castedWeapon.Character);
        }
    }

    protected override void OnUninstall(IWeapon value)
    {
        base.OnUninstall(value);
        if (Data is ICharacterWeapon castedWeapon && castedWeapon.Character != null)
        {
            this.RemoveSender(castedWeapon.Character);
        }
    }

    protected override void Start()
    {
        if (this.uiIcon == null)
        {
            // Searches from the parent so sibling images are found. Without a parent it searches
            // this object and its children.
            this.uiIcon = (this.transform.parent == null ? this.transform : this.transform.parent).GetComponentInChildren<Image>();
        }
        if (this.uiIcon == null)
        {
            Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg(nameof(this.uiIcon)), this);
        }
        base.Start();
    }
}
}

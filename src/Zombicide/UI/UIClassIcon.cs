/*
 * Builds a class icon resource path from three things: the class a subclass returns, that class's
 * icon property and the chosen icon style.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Selrolor.Zombicide.UI.Constants;

namespace Selrolor.Zombicide.UI
{
public enum ClassIconType {
	Regular = 0,
	Simple = 1
}

public abstract class UIClassIcon<T>: UIResourcesImageView<T>
{
    public ClassIconType iconType;

    protected override string GetImagePath()
    {
        IClass backendClass = this.GetClass();
        if (backendClass == null)
        {
            return string.Empty;
        }
        string iconKey = BackendHelpers.GetStringSafely(backendClass.Properties, UIClassConstants.PROPPERTY_KEY_FOR_ICON);
        string postfix = (this.iconType == ClassIconType.Regular) ? UIClassConstants.POSTFIX_FOR_REGULAR_ICON : UIClassConstants.POSTFIX_FOR_SIMPLE_ICON;
        return UIClassConstants.RESOURCES_PATH_FOR_ICON + iconKey + postfix;
    }

    protected abstract IClass GetClass();
}
}

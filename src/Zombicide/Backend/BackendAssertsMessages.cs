/*
 * Builds the text of backend assertion messages about a field, property or list item. Each message
 * names the item and, when a context object is given, that object's label from
 * BackendHelpers.GetObjectLabel.
 */
namespace Selrolor.Zombicide.Backend
{
  public static class BackendAssertsMessages
  {
    public static string GetFieldNotDefinedMsg(string field, object context = null)
    {
      // The context label fills slot {1} only in the "defined for" text. When context is null the
      // label is still computed and passed, but the format string has no slot for it, so it is
      // ignored.
      return string.Format(context != null
        ? "[Backend] Field \'{0}\' is defined for \'{1}\'"
        : "[Backend] Field \'{0}\' is not defined", field, BackendHelpers.GetObjectLabel(context));
    }
    
    public static string GetPropertiesNotDefinedMsg(string field, object context = null)
    {
      return string.Format(context != null
        ? "[Backend] Propertie \'{0}\' is defined for \'{1}\'"
        : "[Backend] Propertie \'{0}\' is not defined", field, BackendHelpers.GetObjectLabel(context));
    }
    
    /// <summary>
    /// The index is written in brackets after the field name. For example, field "prices" with
    /// index 2 and no context gives "[Backend] Item 'prices[2]' is not defined".
    /// </summary>
    public static string GetItemNotDefinedMsg(string field, int index, object context = null)
    {
      return string.Format(context != null
        ? "[Backend] Item \'{0}[{1}]\' is defined for \'{2}\'"
        : "[Backend] Item \'{0}[{1}]\' is not defined", field, index, BackendHelpers.GetObjectLabel(context));
    }
  }
}

/*
 * A closed set of resource field names. Because the constructor is private, the static instances
 * below are the only values, and each carries its wire name in Value.
 */
namespace Selrolor.Playlive
{
    public sealed class ResourceFields
    {
        #region Fields

        /// <summary>
        /// Some C# names differ from the wire names: for example, Type is "resource_type", Created
        /// is "creation_time" and Updated is "update_time".
        /// </summary>
        public static readonly ResourceFields Id = new ResourceFields("id");
        public static readonly ResourceFields Label = new ResourceFields("label");
        public static readonly ResourceFields Type = new ResourceFields("resource_type");
        public static readonly ResourceFields Description = new ResourceFields("description");
        public static readonly ResourceFields Properties = new ResourceFields("properties");
        public static readonly ResourceFields Content = new ResourceFields("content");
        public static readonly ResourceFields Created = new ResourceFields("creation_time");
        public static readonly ResourceFields Updated = new ResourceFields("update_time");
        public static readonly ResourceFields CreatedBy = new ResourceFields("created_by");
        public static readonly ResourceFields ApplicationId = new ResourceFields("application_id");
        public static readonly ResourceFields IsPublic = new ResourceFields("is_public");

        #endregion

        #region Constructors

        /// <summary>
        /// No other instances can exist, so comparing references is enough to identify a field.
        /// </summary>
        private ResourceFields(string value)
        {
            this.Value = value;
        }

        #endregion

        #region Properties

        public string Value { get; private set; }

        #endregion

        /// <summary>
        /// Returns Value, so an instance can be placed directly in string formatting or
        /// concatenation to produce its wire name.
        /// </summary>
        public override string ToString()
        {
            return this.Value;
        }
    }
}

using UnityEngine;


namespace fastJSONModPlaylive
{
    /// <summary>
    /// Returns the supplied object type from the given JSON string
    /// </summary>
    /// <param name="data">A json formatted string</param>
    public delegate object Deserialize(string data);

    /// <summary>
    /// Member accessor entry: Name, lcName and the Reflection getter used to read the value.
    /// </summary>
    internal struct Getters
    {
        public string Name;
        public string lcName;
        public Reflection.GenericGetter Getter;
    }

    /// <summary>
    /// Returns the serialized JSON string of the supplied object. Used for registering custom serializers.
    /// </summary>
    /// <param name="data">The object to be serialized</param>
    public delegate string Serialize(object data);

}

namespace fastJSONModPlaylive
{
    /// <summary>
    /// Reflection helpers of the JSON serializer
    /// </summary>
    internal sealed class Reflection
    {
        /// <summary>
        /// Reads the value of a member of an object
        /// </summary>
        public delegate object GenericGetter(object obj);
    }
}

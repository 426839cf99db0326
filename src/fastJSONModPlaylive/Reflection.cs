/*
 * Declares a delegate type that reads a value from an object.
 */
namespace fastJSONModPlaylive
{
    internal sealed class Reflection
    {
        public delegate object GenericGetter(object obj);
    }
}

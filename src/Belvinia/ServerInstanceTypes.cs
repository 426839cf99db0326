/*
 * Kinds of server instance to target; only Production is defined.
 */
namespace Belvinia
{
    public enum ServerInstanceTypes
    {
        Production
    }
}

using Xunit;

namespace Zombicide.Tests
{
    // The stand-in engine is static: the tests that run it take turns
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public sealed class EngineCollection
    {
    }
}

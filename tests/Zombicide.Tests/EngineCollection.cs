using Xunit;

namespace Zombicide.Tests
{
    /// <summary>The stand-in engine is static: the tests that run it take turns</summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public sealed class EngineCollection
    {
    }
}

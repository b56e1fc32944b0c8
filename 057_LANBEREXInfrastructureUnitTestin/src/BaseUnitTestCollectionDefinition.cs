using Xunit;

namespace LANBEREX.Infrastructure.UnitTesting
{
    /// <summary>
    /// The name must match the [Collection("BaseUnitTestCollection")] attribute on test classes for
    /// them to share the fixture.
    /// </summary>
    [CollectionDefinition("BaseUnitTestCollection")]
    public class BaseUnitTestCollectionDefinition : ICollectionFixture<BaseUnitTestSetupFixture>
    {
        // this class is never used in any unit testing libraries,
        // it simply defines the "BaseUnitTestCollection" collection. Upon 
        // discovering this collection in unit testing, xunit
        // will use BaseUnitTestSetupFixture as an argument in the xunit collection's constructor
        // Moreover this class File is a convention to continue that xunit requires in order to
        // implement a fixture as illustrated on the xunit documentation site:
        // https://xunit.github.io/docs/shared-context.html
    }
}

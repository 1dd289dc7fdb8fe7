using Common.EventStore;
using Xunit;

namespace Tests
{
    public class ProjectionsTests
    {
        [Fact]
        public void EachProjectionScriptIsReadFromTheResources()
        {
            Assert.StartsWith("fromAll()", Projections.GreeterSagas);
            Assert.StartsWith("fromAll()", Projections.RunnerSagas);
            Assert.StartsWith("fromStream('$ce-Valets')", Projections.Valets);
            Assert.StartsWith("fromCategory('Valets')", Projections.Valets_Events);
        }
    }
}

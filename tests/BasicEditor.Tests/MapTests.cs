using Xunit;

namespace BasicEditor.Tests
{
    /// <summary>
    /// Calls Map as the loader does: it sizes the map, then Initilize makes the block array.
    /// </summary>
    public class MapTests
    {
        [Fact]
        public void Initilize_ClearsTheFlagThatAResizeSets()
        {
            Map map = new Map();
            Assert.False(map.NeedsToBeInitilized);
            map.Resize(30, 12);
            Assert.True(map.NeedsToBeInitilized);
            map.Initilize();
            Assert.False(map.NeedsToBeInitilized);
        }
    }
}

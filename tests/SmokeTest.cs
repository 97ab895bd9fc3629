using UnityEngine;
using Xunit;

public class SmokeTest
{
    [Fact]
    public void EngineBoots() { Scenes.Boot(); EngineHost.Frames(2); Assert.Empty(EngineHost.exceptions); }
}

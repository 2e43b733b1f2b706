using UnityEngine;
using Xunit;

[Collection("Game")]
public class SmokeTests
{
    [Fact]
    public void RunStarts()
    {
        PlayerController player = Play.Run();
        float z = player.transform.position.z;
        Program.Wait(1);
        Assert.True(player.transform.position.z > z);
        Assert.Empty(EngineHost.Exceptions);
    }
}

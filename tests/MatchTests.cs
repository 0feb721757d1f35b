using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void RepairingAGeneratorLightsItAndLowersTheCount()
    {
        User me = Host.Game();
        Generator generator = Object.FindObjectsOfType<Generator>().First();
        Program.WalkTo(me, generator.transform.position);
        Host.Act();
        Assert.True(me.Activator.IsActivating);
        Host.Seconds(30);
        Assert.InRange(generator.Progress, 30f, 59f);
        Assert.True(CoinSystem.Prize.SS > 0);
        Assert.False(generator.light.enabled);
        Host.Seconds(40);
        Assert.True(generator.light.enabled);
        Assert.Equal(1, RoleController.NeedGeneratorCount);
        Assert.False(me.Activator.IsActivating);
    }
}

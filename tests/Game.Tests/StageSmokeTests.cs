using UnityEngine;
using Xunit;

public class StageSmokeTests
{
    [Fact]
    public void PlayerIdles()
    {
        var s = Stage.Build(new[] { "idle:can_attack" });
        s.anim.Play("idle");
        Host.Seconds(1f);
        Assert.Empty(Host.Errors);
    }
}

using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void DelayFiresAfterItsTimeInScaledFrames()
    {
        Host.Register("Helpers", () => new GameObject("Animations", typeof(AnimHelper)));
        Host.Start("Helpers");
        bool fired = false;
        AnimHelper.Delay(0.5f, () => fired = true);
        for (int i = 0; i < 29; i++) Host.Frame(1f / 60);
        Assert.False(fired);
        Host.Frame(1f / 60);
        Assert.True(fired);
    }
}

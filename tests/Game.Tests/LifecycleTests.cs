/*
 * Checks two frame-driven lifecycles in a reset engine: an object that removes itself after about
 * half a second, and a label that counts to its end value and then turns itself off. Parallel test
 * runs are turned off for the whole assembly because all tests share the static engine state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LifecycleTests
{
    [Fact]
    public void ExDestroyRemovesItsObjectAfterHalfASecondOfFrames()
    {
        Engine.Reset();
        GameObject burst = new GameObject("Z");
        burst.AddComponent<ExDestroy>();
        // 29 frames must leave it alive and 31 must remove it, so the removal falls at the
        // 30-frame mark.
        Engine.Run(29);
        Assert.True(burst != null);
        Engine.Run(2);
        Assert.True(burst == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShowTargetTextCountsToItsEndValueAndStops()
    {
        Engine.Reset();
        GameObject score = new GameObject("TargtShowLabel");
        UILabel label = score.AddComponent<UILabel>();
        ShowTargetText counter = score.AddComponent<ShowTargetText>();
        counter.StartFloat = 0;
        counter.EndFloat = 45;
        counter.Speed = 60;
        counter.SlowFloat = 40;
        counter.isOn = true;
        Engine.Run(30);
        Assert.Equal("30", label.text);
        Engine.Run(120);
        Assert.Equal("45", label.text);
        Assert.False(counter.isOn);
    }
}

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
    [Fact]
    public void SliderLabelShowsPercentage()
    {
        var label = Obj("Label");
        Text text = Add<Text>(label);
        Add<ShowSliderValue>(label).UpdateLabel(0.456f);
        Assert.Equal("46%", text.text);
    }

    [Fact]
    public void TimerCountsDownAndFiresOnce()
    {
        var clock = Obj("Timer");
        Text text = Add<Text>(clock);
        var timer = Add<Timer>(clock);
        timer.timerText = text;
        timer.Level_clockTime = 2.5f;
        int over = 0;
        timer.Time_Over.AddListener(() => over++);

        Engine.Frame();
        Assert.Equal("00:02", text.text);
        Engine.Run(3);
        Assert.Equal("00:00", text.text);
        Assert.Equal(1, over);
    }
}

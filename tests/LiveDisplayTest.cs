/*
 * Checks NGUI views that show changing values on a label (countdown, stopwatch, level view and
 * value animator), plus the checkbox wrapper. Place puts the view and a UILabel in a known blue on
 * one object under a fresh UI camera, so the tests can check that this colour comes back after
 * animations. The time-based tests sleep in real time before running frames.
 */
using System;
using System.Threading;
using LorroMex.GameHelper;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

public class LiveDisplayTest
{
    private static readonly Color Own = new Color(0, 0, 1, 1);

    private static T Place<T>(out UILabel label) where T : MonoBehaviour
    {
        var go = Scene.Child(Scene.NewUiCamera(), "Display");
        label = go.AddComponent<UILabel>();
        label.color = Own;
        return go.AddComponent<T>();
    }

    [Fact]
    public void CountdownShowsSecondsAndEndsOnce()
    {
        var view = Place<FmNguiCountdown>(out var label);
        view.labelTime = label;
        int ended = 0;
        var countdown = new FmCountdown(TimeSpan.FromSeconds(2), () => ended++);
        view.Countdown = countdown;
        // Assigning the countdown shows its full time before it starts and before any frame.
        Assert.Equal("2s", label.text);

        countdown.Start();
        Thread.Sleep(1000);
        StandIn.Frame();
        Assert.Equal("1s", label.text);
        Thread.Sleep(1100);
        // About 2.1 s in all have passed, so the label shows 0s and the end action has run once,
        // despite three more frames.
        StandIn.Frames(3);
        Assert.Equal("0s", label.text);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void StopwatchShowsElapsedTimeAndKeepsItWhenStopped()
    {
        var view = Place<FmNguiStopwatch>(out var label);
        view.labelTime = label;
        var stopwatch = new FmStopwatch();
        view.Stopwatch = stopwatch;
        Assert.Equal("00:00:00", label.text);

        stopwatch.Start();
        // 1050 ms ensures the elapsed time has passed a full second.
        Thread.Sleep(1050);
        StandIn.Frame();
        Assert.Equal("00:00:01", label.text);
        stopwatch.Stop();
        // After Stop, this further second is not counted.
        Thread.Sleep(1000);
        StandIn.Frames(2);
        Assert.Equal("00:00:01", label.text);
    }

    [Fact]
    public void LevelViewCountsFlashesAndReturnsToOwnColour()
    {
        var view = Place<FmNguiLevelView>(out var label);
        StandIn.Frame();
        view.LevelChanged(new FmLevelParameter { LevelPercent = 42.6f });
        StandIn.Frames(100);
        // 42.6 is shown rounded to 43%.
        Assert.Equal("43%", label.text);

        view.LevelChanged(new FmLevelParameter { LevelPercent = 30 });
        StandIn.Frame();
        // Own colour is pure blue, with r and g both 0, so r above g shows a red flash while the
        // count runs down from 43 towards 30.
        Assert.True(label.color.r > label.color.g, "rot");
        Assert.InRange(float.Parse(label.text.TrimEnd('%')), 31, 42);
        StandIn.Frames(100);
        Assert.Equal("30%", label.text);
        Assert.Equal(Own, label.color);
        Assert.Equal(Vector3.one, label.transform.localScale);

        // With the visualisation off, the new value shows at once without a frame.
        view.SetLevelChangeVisualisationFlag(false);
        view.LevelChanged(new FmLevelParameter { LevelPercent = 70 });
        Assert.Equal("70%", label.text);
    }

    [Fact]
    public void ValueAnimatorCountsCancelsAndIgnoresSameValue()
    {
        var view = Place<FmNguiValueAnimator>(out var label);
        view.Label = label;
        view.SetValue(10);
        Assert.Equal("10", label.text);

        view.SetValueAnimated(5);
        StandIn.Frames(10);
        view.SetValueAnimated(8);
        StandIn.Frame();
        // The animation towards 5 is replaced by one towards 8, and one frame later the shown
        // count lies between 6 and 8.
        Assert.InRange(int.Parse(label.text), 6, 8);
        StandIn.Frames(100);
        Assert.Equal("8", label.text);
        Assert.Equal(Own, label.color);

        // Animating to the value already shown leaves the colour untouched.
        view.SetValueAnimated(8);
        StandIn.Frame();
        Assert.Equal(Own, label.color);

        view.SetValueAnimated(20);
        StandIn.Frames(5);
        // SetValue cancels the running animation towards 20, and 3 stays after further frames.
        view.SetValue(3);
        StandIn.Frames(30);
        Assert.Equal("3", label.text);

        view.SetValueImmediate = true;
        // With SetValueImmediate the text changes at once, yet the label still takes a colour
        // other than its own.
        view.SetValueAnimated(12);
        Assert.Equal("12", label.text);
        Assert.NotEqual(Own, label.color);
    }

    [Fact]
    public void CheckboxReadsAndWritesLabelsAndToggle()
    {
        var go = Scene.Child(Scene.NewUiCamera(), "Checkbox");
        var checkbox = go.AddComponent<FmNguiCheckbox>();
        checkbox.labelTitle = Scene.Child(go, "Title").AddComponent<UILabel>();
        checkbox.labelDescription = Scene.Child(go, "Description").AddComponent<UILabel>();
        checkbox.toggle = go.AddComponent<UIToggle>();

        checkbox.Title = "Ton";
        checkbox.Description = "Mit Musik";
        checkbox.Value = true;
        Assert.Contains("Title \"Ton\"", StandIn.Dump());
        Assert.Equal("Mit Musik", checkbox.labelDescription.text);
        Assert.True(checkbox.toggle.value);

        // The tap toggles the value off and leaves both labels as they were.
        StandIn.Tap(go);
        Assert.False(checkbox.Value);
        Assert.Equal("Ton", checkbox.Title);
        Assert.Equal("Mit Musik", checkbox.Description);
    }
}

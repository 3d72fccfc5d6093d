/*
 * Tests FmNguiSpeechBubble. A new bubble replaces the old one, and a bubble closes through its
 * time limit, a tap or CloseAllSpeechBubbles, calling its callback. A bubble with a target is
 * placed off it, with its arrow turned towards it.
 */
using System;
using System.Linq;
using System.Threading;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

public class SpeechBubbleTest
{
    /// <summary>
    /// Lists every clip name played by all AudioSources in the scene, comma-separated.
    /// </summary>
    private static string Played() =>
        string.Join(",", UnityEngine.Object.FindObjectsOfType<AudioSource>().SelectMany(s => s.Played));

    [Fact]
    public void OneBubbleAtATimeClosedByTimeLimitOrTap()
    {
        var camera = Scene.NewUiCamera();
        var closed = 0;
        FmNguiSpeechBubble.Show("Nur Text");
        StandIn.Frame();
        var first = GameObject.Find("SpeechBubble");
        Assert.Same(camera.transform, first.transform.parent);
        Assert.Contains("Arrow (inaktiv)", StandIn.Dump());
        Assert.True(first.transform.localScale.x < 1);
        Assert.Equal("", Played());

        FmNguiSpeechBubble.Show(null, "Zweite", () => closed++, 1, false);
        StandIn.Frame();
        // A destroyed Unity object converts to false, so this shows the first bubble was removed
        // when the second opened.
        Assert.False(first);
        Assert.Contains("Label \"Zweite\"", StandIn.Dump());
        Assert.Equal("hint", Played());
        // The test sleeps 1.1 s, past the limit of 1 passed above, and then runs two frames for
        // the bubble to close.
        Thread.Sleep(1100);
        StandIn.Frames(2);
        Assert.Null(GameObject.Find("SpeechBubble"));
        Assert.Equal(1, closed);

        FmNguiSpeechBubble.Show(null, "Dritte", () => closed++);
        StandIn.Tap(GameObject.Find("SpeechBubble"));
        StandIn.Frame();
        Assert.Null(GameObject.Find("SpeechBubble"));
        Assert.Equal(2, closed);
        FmNguiSpeechBubble.Show("Vierte");
        FmNguiSpeechBubble.CloseAllSpeechBubbles();
        Assert.Null(GameObject.Find("SpeechBubble"));
    }

    /// <summary>
    /// A 50 x 50 target 250 pixels above or below the middle, under a UI root that stands away from
    /// the world's origin: the bubble stands 100 pixels nearer the middle, and its arrow points
    /// from the bubble's centre to the target.
    /// </summary>
    [Theory]
    [InlineData(0, 250, 0)]
    [InlineData(-100, 250, 45)]
    [InlineData(-100, -250, 135)]
    [InlineData(0, -250, 180)]
    [InlineData(100, -250, 225)]
    [InlineData(100, 250, 315)]
    public void BubbleStandsOffTargetWithArrowTurnedToIt(float x, float y, float angle)
    {
        var camera = Scene.NewUiCamera();
        // Moving the UI root off the world origin means only placement in local coordinates
        // matches the expected numbers.
        camera.transform.parent.position = new Vector3(5, 0);
        var target = Scene.Child(camera, "Ziel");
        target.transform.localPosition = new Vector3(x, y);
        var widget = target.AddComponent<UISprite>();
        widget.width = widget.height = 50;
        FmNguiSpeechBubble.Show(target.transform, "Hier");

        var bubble = GameObject.Find("SpeechBubble").transform.localPosition;
        var arrow = GameObject.Find("Arrow");
        // For y = 250 the bubble stands at 150. For x = -100 the target is then 100 left of and
        // 100 above the bubble centre, giving an arrow about 141.4 long at 45 degrees.
        Assert.Equal(y - Math.Sign(y) * 100, bubble.y, 0.01f);
        Assert.Equal(Math.Sqrt(x * x + 100 * 100), arrow.GetComponent<UIWidget>().height, 1.0);
        Assert.Equal(angle, arrow.transform.rotation.eulerAngles.z, 0.2f);
    }
}

using System.Threading;
using LorroMex.GameHelper;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

public class InfoBoxTest
{
    [Fact]
    public void NewInfoBoxClosesOpenOneAndTapClosesIt()
    {
        Scene.NewUiCamera();
        var closed = "";
        FmNguiInfoBox.ShowInfoBox("Hinweis", "Erster", () => closed += "1");
        StandIn.Frame();
        // The second box closes the first one, whose callback runs. Its last argument, 50, is the
        // y position asserted below.
        FmNguiInfoBox.ShowInfoBox("Hinweis", "Zweiter", () => closed += "2", 0, 50);
        StandIn.Frame();

        Assert.Equal("1", closed);
        Assert.DoesNotContain("Erster", StandIn.Dump());
        Assert.Contains("InfoText \"Zweiter\"", StandIn.Dump());
        Assert.Equal(50, GameObject.Find("InfoBox").transform.localPosition.y);
        StandIn.Tap(GameObject.Find("InfoBox"));
        StandIn.Frames(2);
        Assert.Null(GameObject.Find("InfoBoxComplete"));
        Assert.Equal("12", closed);
    }

    [Fact]
    public void InfoBoxClosesItselfAfterTimeLimit()
    {
        Scene.NewUiCamera();
        var closed = 0;
        FmNguiInfoBox.ShowInfoBox("Hinweis", "Text", () => closed++, 1);
        StandIn.Frame();
        Assert.NotNull(GameObject.Find("InfoBox"));
        // The sleep is real time: 1100 ms passes the limit of 1 given above before the next frames
        // run.
        Thread.Sleep(1100);
        StandIn.Frames(2);
        Assert.Null(GameObject.Find("InfoBox"));
        Assert.Equal(1, closed);
    }

    [Fact]
    public void FeedbackMessageHoldsWindowAtYPosAndCloses()
    {
        Scene.NewUiCamera();
        FmNguiFeedbackMessage.Show(EFmFeedbackType.Encourage, "Weiter so!", 120);
        var tween = GameObject.Find("Window").GetComponent<TweenPosition>();
        // Both ends of the tween use the given y, so the window stays at 120 however far the tween
        // runs.
        Assert.Equal(120, tween.from.y);
        Assert.Equal(120, tween.to.y);
        StandIn.Frames(20);
        Assert.Equal(120, GameObject.Find("Window").transform.localPosition.y);
        Assert.Contains("Label \"Weiter so!\"", StandIn.Dump());
        FmNguiFeedbackMessage.Close();
        StandIn.Frame();
        Assert.Null(GameObject.Find("FeedbackBoxEncourageComplete"));
    }

    [Theory]
    [InlineData(EFmFeedbackType.BadResult, "FeedbackBoxNeutralComplete")]
    [InlineData(EFmFeedbackType.BestResult, "FeedbackBoxBestResultComplete")]
    [InlineData(EFmFeedbackType.Encourage, "FeedbackBoxEncourageComplete")]
    [InlineData(EFmFeedbackType.PersonalBestResult, "FeedbackBoxPersonalBestResultComplete")]
    [InlineData(EFmFeedbackType.RelativeSuccess, "FeedbackBoxRelativeSuccessComplete")]
    public void FeedbackTypeShowsItsOwnPrefab(EFmFeedbackType type, string prefab)
    {
        Scene.NewUiCamera();
        FmNguiFeedbackMessage.Show(type, "Gut");
        // Dump ends lines with the platform newline, so any \r is removed before the indented tree
        // is matched.
        Assert.Contains(prefab + "\n  Camera\n    Window\n      Label \"Gut\"", StandIn.Dump().Replace("\r", ""));
    }

    [Fact]
    public void CloseOnClickDestroysItsTargetOnly()
    {
        var camera = Scene.NewUiCamera();
        var target = Scene.Child(camera, "Fenster");
        var withTarget = Scene.Child(camera, "Schliessen");
        withTarget.AddComponent<FmNguiCloseOnClick>().ObjectToClose = target;
        var withoutTarget = Scene.Child(camera, "Leer");
        withoutTarget.AddComponent<FmNguiCloseOnClick>();

        StandIn.Tap(withoutTarget);
        StandIn.Frame();
        // A close-on-click without ObjectToClose leaves the whole tree unchanged.
        Assert.Equal("UI Root\n  Camera\n    Fenster\n    Schliessen\n    Leer\n", StandIn.Dump().Replace("\r", ""));
        StandIn.Tap(withTarget);
        StandIn.Frame();
        Assert.Null(GameObject.Find("Fenster"));
        Assert.NotNull(GameObject.Find("Schliessen"));
    }
}

using System.Collections.Generic;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

// The tests share one stand-in scene, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AutoMaskWindowTest
{
    [Fact]
    public void TapOnCheckboxReachesLogicAndEscapeClosesWindow()
    {
        StandIn.Clear();
        var sent = new List<bool>();
        var items = new FmAutoMaskCollection();
        items.Items.Add(new FmAutoMaskTitleValueData { Title = "Punkte", Value = "120" });
        items.Items.Add(new FmAutoMaskData(EFmAutoMaskType.Separator));
        items.Items.Add(new FmAutoMaskCheckboxData { Title = "Ton", ProvideValue = () => true, ValueChanged = sent.Add });
        items.Items.Add(new FmAutoMaskSliderData { Title = "Lautstärke", Max = 10, NumSteps = 11, ProvideValue = () => 5 });

        FmNguiAutoMaskWindow.Create(false, "Einstellungen", items, null);
        StandIn.Frames(3);
        StandIn.Tap(GameObject.Find("AutoMaskCheckbox"));

        Assert.Equal(new[] { true, false }, sent);
        Assert.Contains("\"Punkte\"", StandIn.Dump());
        StandIn.ReleaseKey(KeyCode.Escape);
        StandIn.Frame();
        Assert.Null(GameObject.Find("AutoMaskWindow"));
    }
}

using System.Collections.Generic;
using System.Linq;
using LorroMex.GameHelper;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

// The tests share one stand-in scene, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AutoMaskWindowTest
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WindowShowsRowsKeepsLogicInStepAndClosesOnOk(bool fullscreen)
    {
        StandIn.Clear();
        var sent = new List<bool>();
        var volume = new List<float>();
        int okCalls = 0;
        var items = new FmAutoMaskCollection();
        // NumberOfLines 2 yields two empty separator rows, the first two names expected below.
        items.Items.Add(new FmAutoMaskEmptySeparator { NumberOfLines = 2 });
        items.Items.Add(new FmAutoMaskData(EFmAutoMaskType.Separator));
        items.Items.Add(new FmAutoMaskTitleValueData { Title = "Punkte", Value = "120" });
        items.Items.Add(new FmAutoMaskCheckboxData { Title = "Ton", ProvideValue = () => true, ValueChanged = sent.Add });
        items.Items.Add(new FmAutoMaskSliderData
        {
            Title = "Lautstärke", Max = 10, NumSteps = 11, ProvideValue = () => 10, ValueChanged = volume.Add,
            ProvideValueDescription = v => "Stufe " + v
        });
        items.Items.Add(new FmAutoMaskSliderData { Title = "", Max = 10, NumSteps = 11, ShowPercentValue = true, ProvideValue = () => 5 });

        FmNguiAutoMaskWindow.Create(fullscreen, "Einstellungen", items, () => okCalls++);
        StandIn.Frames(3);

        var table = GameObject.Find("Table").GetComponent<FmNguiAutoMaskTable>();
        var rows = Enumerable.Range(0, table.transform.childCount).Select(i => table.transform.GetChild(i)).ToList();
        // The order is read from the layout, with rows sorted by falling local y. The titled
        // slider with a description yields three rows (title, slider, info text), while the
        // untitled slider without a description yields only its slider row.
        Assert.Equal(new[] { "AutoMaskEmptySeparator", "AutoMaskEmptySeparator", "AutoMaskSeparator", "AutoMaskTitleValue",
            "AutoMaskCheckbox", "AutoMaskTitle", "AutoMaskSlider", "AutoMaskSmallInfoText", "AutoMaskSlider" },
            rows.OrderByDescending(r => r.localPosition.y).Select(r => r.name));
        // Every row spans the container's width less the table's padding on both sides.
        Assert.All(rows, r => Assert.Equal(table.Container.width - 2 * table.XPadding, r.GetComponent<UIWidget>().width));
        var dump = StandIn.Dump();
        Assert.Contains("Title \"Punkte\"", dump);
        Assert.Contains("Value \"120\"", dump);
        Assert.Contains("AutoMaskCheckbox [x]", dump);
        // The first slider starts at its maximum, the slider's own starting value.
        Assert.Contains("Slider slider=1", dump);
        // The text comes from ProvideValueDescription applied to the provided value 10.
        Assert.Contains("AutoMaskSmallInfoText \"Stufe 10\"", dump);
        // The second slider provides 5 of Max 10, so its normalised value is 0.5 and, with
        // ShowPercentValue, its label reads 50%.
        Assert.Contains("Slider slider=0.5", dump);
        Assert.Contains("LabelPercent \"50%\"", dump);

        StandIn.Tap(GameObject.Find("AutoMaskCheckbox"));
        // ValueChanged has seen true for the provided value, then false after the tap toggled the
        // box.
        Assert.Equal(new[] { true, false }, sent);
        FmFindComponent.FindInChildren<UISlider>(table.gameObject, "Slider").value = 0.5f;
        // Normalised 0.5 over Max 10 maps back to 5, which reaches ValueChanged and the
        // description label.
        Assert.Equal(5, volume.Last());
        Assert.Equal("Stufe 5", GameObject.Find("AutoMaskSmallInfoText").GetComponent<UILabel>().text);

        StandIn.Tap(GameObject.Find("ButtonOk"));
        // The window's destroy is pending until the end of this frame, so it is gone only
        // afterwards.
        StandIn.Frame();
        Assert.Equal(1, okCalls);
        Assert.Null(GameObject.Find("AutoMaskWindow"));
    }

    [Fact]
    public void EscapeClosesOnlyTheNewestWindow()
    {
        StandIn.Clear();
        FmNguiAutoMaskWindow.Create(true, "Erstes", null);
        StandIn.Frame();
        FmNguiAutoMaskWindow.Create(false, "Zweites", null);
        StandIn.Frame();

        // GetKeyUp sees Escape during the next frame. The popup made last closes, and the
        // full-screen window made first stays until a second Escape.
        StandIn.ReleaseKey(KeyCode.Escape);
        StandIn.Frame();
        Assert.Null(GameObject.Find("AutoMaskPopupWindowComplete"));
        Assert.NotNull(GameObject.Find("AutoMaskFullScreenWindowComplete"));

        StandIn.ReleaseKey(KeyCode.Escape);
        StandIn.Frame();
        Assert.Null(GameObject.Find("AutoMaskFullScreenWindowComplete"));
    }

    [Fact]
    public void HighscoreRowsShowLevelAndLastResult()
    {
        StandIn.Clear();
        FmNguiAutoMaskWindow.Create(true, "Bestenliste", null);
        var table = GameObject.Find("Table").GetComponent<FmNguiAutoMaskTable>();

        // No frame runs in this test, so the rows are checked straight after they are added.
        FmNguiAutoFullScreenHeader.Add(table, "Variante 1");
        FmNguiAutoMaskHighscoreTableHeader.Add(table, false);
        FmNguiAutoMaskHighscoreTableHeader.Add(table, true);
        var last = FmNguiAutoMaskHighscoreEntry.Add(table, new FmHighscoreEntryViewData { Rank = "1", UserName = "Anna", Points = "120", IsLastResult = true });
        var other = FmNguiAutoMaskHighscoreEntry.Add(table, new FmHighscoreEntryViewData { Rank = "2", UserName = "Ben", Points = "90" });

        var row = table.transform;
        Assert.Equal("Variante 1", row.GetChild(0).GetComponent<UILabel>().text);
        // The header added with false leaves its level column empty, and the one added with true
        // shows "Level".
        Assert.Equal("", FmUILabel.GetText(row.GetChild(1).gameObject, "04Level"));
        Assert.Equal("Level", FmUILabel.GetText(row.GetChild(2).gameObject, "04Level"));
        Assert.Equal("Anna", FmUILabel.GetText(last, "02User"));
        // Only the entry flagged IsLastResult shows its line background.
        Assert.True(FmGameObject.FindInChildren(last, "LineBackground").activeSelf);
        Assert.False(FmGameObject.FindInChildren(other, "LineBackground").activeSelf);
    }
}

/*
 * Checks the short result box from FmNguiShortResult.Show. Its point label counts up over frames,
 * ButtonRight opens the item details, the highscore button raises the game's event, and a tap on
 * the box closes it while the AutoMaskWindow stays.
 */
using System.Collections.Generic;
using LorroMex.GameHelper;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

public class ShortResultTest
{
    [Fact]
    public void CountsUpOpensDetailsAsksForHighscoreAndClosesOnPress()
    {
        StandIn.Clear();
        var items = new FmAutoMaskCollection();
        items.Items.Add(new FmAutoMaskTitleValueData { Title = "Punkte", Value = "120" });
        items.Items.Add(new FmAutoMaskTitleValueData { Title = "Zeit", Value = "01:10" });
        var game = new QuavaDorController();
        int requests = 0;
        game.HighScoreViewRequested += () => requests++;

        FmNguiShortResult.Show(120, items, game);
        var shown = new List<string>();
        // The label is sampled each frame for 25 frames. An end value of 120 together with an
        // intermediate 60 shows the points count up rather than jump.
        for (int i = 0; i < 25; i++)
        {
            StandIn.Frame();
            shown.Add(GameObject.Find("ResultPointLabel").GetComponent<UILabel>().text);
        }
        Assert.Equal("120 Punkte", shown[shown.Count - 1]);
        Assert.Contains("60 Punkte", shown);

        StandIn.Tap(GameObject.Find("ButtonRight"));
        StandIn.Frame();
        var dump = StandIn.Dump();
        Assert.Contains("HeaderTitle \"Ergebnisse\"", dump);
        Assert.Contains("Title \"Zeit\"", dump);
        Assert.Contains("Value \"01:10\"", dump);

        StandIn.Tap(GameObject.Find("ButtonHighscore"));
        // The highscore request is counted at once, with no frame in between.
        Assert.Equal(1, requests);

        StandIn.Tap(GameObject.Find("ShortResultBox"));
        StandIn.Frame();
        Assert.Null(GameObject.Find("ShortResultBoxComplete"));
        FmNguiShortResult.Close();
        // After the box closes and Close is called, the details window still exists.
        Assert.NotNull(GameObject.Find("AutoMaskWindow"));
    }
}

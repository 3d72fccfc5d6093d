/*
 * Loads the letter and numeric keyboard prefabs under a fresh UI camera and types on them through
 * Scene.Type. The tests check the text callbacks, extra keys, the length limit and the grid
 * layout. The grid checks read the local positions of the ButtonContainer's children after one
 * frame has laid them out.
 */
using System.Collections.Generic;
using System.Linq;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

public class KeyboardTest
{
    private static readonly FmNguiKeyboardButtonDef Delete = new FmNguiKeyboardButtonDef { TextToShow = "Entf" };
    private static readonly FmNguiKeyboardButtonDef Ready = new FmNguiKeyboardButtonDef { TextToShow = "Enter" };

    /// <summary>The keyboard's own prefab, placed as a game places it: under its UI camera.</summary>
    private static T Place<T>(string prefab) where T : MonoBehaviour =>
        FmLoadPrefab.LoadPrefabWithScript<T>(Scene.NewUiCamera(), prefab).Script;

    private static FmNguiKeyboard Letters(params FmNguiKeyboardButtonDef[] extra)
    {
        var keyboard = Place<FmNguiKeyboard>("CharKeyboard");
        keyboard.AdditionalKeys = extra;
        return keyboard;
    }

    private static List<Vector3> Cells(UITable table) =>
        Enumerable.Range(0, table.transform.childCount).Select(i => table.transform.GetChild(i).localPosition).ToList();

    [Fact]
    public void LetterKeysTypeRelabelledCharsAndExtraKeysReport()
    {
        var keyboard = Letters(Delete, Ready, new FmNguiKeyboardButtonDef { Id = 7, TextToShow = "-", TextToSend = "-" });
        keyboard.FirstCharToUpper = true;
        var log = new List<string>();
        keyboard.TextChanged = text => log.Add("changed " + text);
        keyboard.AdditionalButtonPressedCallback = (id, text) => log.Add(id + " " + text);
        keyboard.FinishedCallback = text => log.Add("ready " + text);
        StandIn.Frame();

        // Deleting on empty text still reports a change, which gives the first log entry, "changed
        // ".
        Scene.Type("Entf");
        // SetChars relabels the letter keys, and FirstCharToUpper makes only the first typed
        // letter upper case, giving "Hallo".
        keyboard.SetChars("HALOXYZ".ToList());
        foreach (var c in "HALLO")
            Scene.Type(c.ToString());
        // The extra key with Id 7 types its text and reports the text so far together with its Id.
        Scene.Type("-");
        Scene.Type("");
        // Fertig is the ready key, which passes the finished text to FinishedCallback.
        Scene.Type("Fertig");

        Assert.Equal(new[] { "changed ", "changed H", "changed Ha", "changed Hal", "changed Hall", "changed Hallo",
            "changed Hallo-", "7 Hallo-", "ready Hallo-" }, log);
        // 12 + 3 keys fill 3 rows of 5: no fillers.
        var cells = Cells(keyboard.ButtonContainer);
        Assert.Equal(15, cells.Count);
        Assert.Equal(5, cells.Select(p => p.x).Distinct().Count());
        Assert.Equal(3, cells.Select(p => p.y).Distinct().Count());
    }

    [Fact]
    public void FillersCompleteTheLastRowBeforeTheExtraKeys()
    {
        var keyboard = Letters(Delete, Ready);
        StandIn.Frame();

        var cells = Cells(keyboard.ButtonContainer);
        // With two extra keys, child 12 is a disabled filler with empty text, so the extras end
        // the last row.
        var filler = keyboard.ButtonContainer.transform.GetChild(12).GetComponent<FmNguiKeyboardButton>();
        Assert.Equal(15, cells.Count);
        Assert.Equal("", filler.TextToShow);
        Assert.False(filler.GetComponent<UIButton>().isEnabled);
        // In three rows of five, cells 10 to 14 form the bottom row, so the ready key sits bottom
        // right, in the column of cell 4.
        Assert.Equal(cells[10].y, cells[14].y);
        Assert.Equal(cells[4].x, cells[14].x);
        Assert.Equal("Fertig", keyboard.ButtonContainer.transform.GetChild(14).GetComponent<FmNguiKeyboardButton>().TextToShow);
    }

    [Fact]
    public void MaxInputLengthStopsTyping()
    {
        var keyboard = Letters();
        keyboard.MaxInputLength = 3;
        StandIn.Frame();

        foreach (var c in "ABCD")
            Scene.Type(c.ToString());

        // The limit of 3 drops the fourth letter, and without FirstCharToUpper set every letter
        // comes out in lower case.
        Assert.Equal("abc", keyboard.EditString);
    }

    [Fact]
    public void NumericKeysTypeDeleteAndReportOnReady()
    {
        var keyboard = Place<FmNguiNumericKeyboard>("NumericKeyboard");
        string result = null;
        keyboard.FinishedCallback = text => result = text;
        StandIn.Frame();

        foreach (var key in new[] { "4", "2", "Entf", "7", "Fertig" })
            Scene.Type(key);

        // Entf removes the 2, so 4, 2, delete, 7 leaves "47".
        Assert.Equal("47", result);
    }
}

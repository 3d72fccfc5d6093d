/*
 * Tests FmNguiVariationSelection. The popup starts on the user's configured variation, changes
 * fire VariationChanged once and fade the description, and an optional all-variations entry makes
 * the popup show the highscore variation instead.
 */
using System.Collections.Generic;
using LorroMex.GameHelper;
using LorroMex.GameHelper.Config;
using LorroMex.GameHelper.Data;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

public class VariationSelectionTest
{
    private UIPopupList popup;
    private UILabel description;
    private readonly List<int> fired = new List<int>();

    /// <summary>The game's part: three variations, the third in the first's highscore list, the user on the third.</summary>
    private FmNguiVariationSelection Place(bool allVariations, bool fadeOut)
    {
        var def = new QuavaDorDef(new QuavaDorVariation(1, "Leicht", "Wenige Karten"),
            new QuavaDorVariation(2, "Mittel", "Mehr Karten"), new QuavaDorVariation(3, "Leicht Plus", "Wenige Karten, schneller"));
        def.SetVariationIdForHighscore(3, 1);
        var app = new FmAppController(def);
        FmGlobalUsers.AddUser("Variantentester");
        FmGlobalUsers.SetCurrentUserFromUsername("Variantentester");
        // Variation 3 in this user's config is what makes the popup start on "Leicht Plus".
        app.GetGameConfig(FmGlobalUsers.CurrentUserId).VariationNumber = 3;

        var go = Scene.Child(Scene.NewUiCamera(), "Variation");
        popup = go.AddComponent<UIPopupList>();
        description = Scene.Child(go, "Description").AddComponent<UILabel>();
        var selection = go.AddComponent<FmNguiVariationSelection>();
        selection.PopupList = popup;
        selection.variationDescriptionLabel = description;
        selection.ShowAllVariationsEntryIfPossible = allVariations;
        selection.FadeOutDescription = fadeOut;
        selection.VariationChanged = v => fired.Add(v.Id);
        popup.onChange.Add(new EventDelegate(selection.OnVariationChanged));
        StandIn.Frame();
        return selection;
    }

    [Fact]
    public void ChoosingAnotherVariationFiresOnceAndFadesItsDescription()
    {
        var selection = Place(false, true);
        Assert.Equal("Leicht Plus", popup.value);
        // Showing the starting variation fires no event.
        Assert.Empty(fired);

        popup.value = "Mittel";
        Assert.Equal(new[] { 2 }, fired);
        Assert.Contains("Description \"Mehr Karten\"", StandIn.Dump());

        // The description stays fully visible for 190 frames and is gone by frame 230, so the fade
        // falls between them.
        StandIn.Frames(190);
        Assert.Equal(1, description.alpha);
        StandIn.Frames(40);
        Assert.Equal(0, description.alpha);

        // Neither the same choice reported again nor an unknown name fires an event or brings the
        // description back.
        selection.OnVariationChanged(); // the popup reporting the same choice again
        popup.value = "Unbekannt";
        Assert.Equal(new[] { 2 }, fired);
        Assert.Equal(0, description.alpha);
    }

    [Theory]
    [InlineData(false, "Leicht Plus", "Leicht")]
    [InlineData(true, "Leicht", "Alle Varianten")]
    public void PressListsNamesAndAllVariationsEntryShowsHighscoreVariation(bool allVariations, string shown, string first)
    {
        Place(allVariations, false);
        // With the entry, variation 3 maps to its highscore variation 1, so "Leicht" is shown and
        // "Alle Varianten" heads a list of 4. Without it, the list holds the 3 variations, and
        // tapping to fill it fires nothing.
        Assert.Equal(shown, popup.value);

        StandIn.Tap(popup.gameObject);
        Assert.Equal(first, popup.items[0]);
        Assert.Equal(allVariations ? 4 : 3, popup.items.Count);
        Assert.Empty(fired);
    }
}

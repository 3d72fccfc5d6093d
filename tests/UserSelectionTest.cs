/*
 * Tests FmNguiAnwenderauswahl wired to a UIPopupList. The list shows the current user and switches
 * users on change. Its last entry opens a dialog that adds a user, typed in on the on-screen
 * keyboard.
 */
using System.Linq;
using LorroMex.GameHelper.Data;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

// FmGlobalUsers keeps its users across tests: these names are this file's own.
public class UserSelectionTest
{
    private static UIPopupList Place()
    {
        FmGlobalUsers.AddUser("Ottilie");
        FmGlobalUsers.AddUser("Hubert");
        FmGlobalUsers.SetCurrentUserFromUsername("Ottilie");
        var go = Scene.Child(Scene.NewUiCamera(), "Users");
        var popup = go.AddComponent<UIPopupList>();
        var selection = go.AddComponent<FmNguiAnwenderauswahl>();
        selection.PopupList = popup;
        // The popup reports changes only through this delegate, and the frame that follows lets
        // the selection fill in the current user.
        popup.onChange.Add(new EventDelegate(selection.OnValueChanged));
        StandIn.Frame();
        return popup;
    }

    [Fact]
    public void ChoosesUsersAndAddsOneThroughTheDialog()
    {
        var popup = Place();
        Assert.Equal("Ottilie", popup.value);
        StandIn.Tap(popup.gameObject);
        int count = popup.items.Count;
        // The items are the user names followed by the management entry, which stays last.
        Assert.Equal(FmGlobalUsers.GetUserNameList().Append("[aaaaaa]- Benutzerverwaltung -"), popup.items);

        popup.value = "Hubert";
        Assert.Equal("Hubert", FmGlobalUsers.CurrentUser.Name);

        // Choosing the management entry opens the dialog and sets the popup back to the current
        // user.
        popup.value = popup.items.Last();
        StandIn.Frame();
        Assert.Equal("Hubert", popup.value);
        Scene.Type("Fertig");
        Assert.NotNull(GameObject.Find("UserInputComplete"));

        foreach (var c in "WENDELIN")
            Scene.Type(c.ToString());
        Scene.Type("Fertig");

        Assert.Null(GameObject.Find("UserInputComplete"));
        Assert.Equal("Wendelin", FmGlobalUsers.CurrentUser.Name);
        Assert.Equal("Wendelin", popup.value);
        StandIn.Tap(popup.gameObject);
        Assert.Equal(count + 1, popup.items.Count);
        // WENDELIN typed in capitals is stored as Wendelin. The list grows by one, with the new
        // name just before the management entry at count - 1.
        Assert.Equal("Wendelin", popup.items[count - 1]);
    }

    [Fact]
    public void FailedSwitchShowsTheCurrentUserAgain()
    {
        var popup = Place();

        // A name that is not a user leaves the current user in place, and the popup shows that
        // user again.
        popup.value = "Niemand";

        Assert.Equal("Ottilie", popup.value);
        Assert.Equal("Ottilie", FmGlobalUsers.CurrentUser.Name);
    }
}

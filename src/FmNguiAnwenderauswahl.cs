/*
 * Keeps an NGUI popup list in step with the current user of the global user data, and lets the
 * player switch users or open the user administration. Start shows the current user and hooks the
 * press handler. Each press refills the items with the user names plus a greyed administration
 * entry, and OnValueChanged acts on the chosen item.
 */
using UnityEngine;
using GameHelperNet = LorroMex.GameHelper;
using HelperNet = LorroMex.Helper;
using LocCommonGame = LorroMex.LocCommonGame;

namespace LorroMex.PlatformHelper
{
  public class FmNguiAnwenderauswahl : MonoBehaviour
  {
    public UIPopupList PopupList;

    private string editEntry;

    public void Start()
    {
      UpdateCurrentUser();
      UIEventListener.Get(PopupList.gameObject).onPress += OnLabelPressed;
      editEntry = string.Format("[aaaaaa]- {0} -", LocCommonGame.Translated.UserAdministration);
    }

    public void UpdateCurrentUser()
    {
      PopupList.value = GameHelperNet.Data.FmGlobalUsers.CurrentUser.Name;
    }

    private void OnLabelPressed(GameObject go, bool isPressed)
    {
      if (isPressed)
      {
        PopupList.items = GameHelperNet.Data.FmGlobalUsers.GetUserNameList();
        PopupList.items.Add(editEntry);
      }
    }

    public void OnValueChanged()
    {
      if (PopupList.value != GameHelperNet.Data.FmGlobalUsers.CurrentUser.Name)
      {
        // Picking the administration entry first restores the current name, so the popup never
        // stays on that entry; the dialog's callback then shows whichever user is current when it
        // returns.
        if (PopupList.value == editEntry)
        {
          PopupList.value = GameHelperNet.Data.FmGlobalUsers.CurrentUser.Name;
          PopupList.Close();
          FmNguiUserInput.ShowUserInput(
            delegate { UpdateCurrentUser(); });
          return;
        }

        bool success = GameHelperNet.Data.FmGlobalUsers.SetCurrentUserFromUsername(PopupList.value);

        // If the switch fails, the popup is put back to the name that is still current.
        if (!success && PopupList.value != GameHelperNet.Data.FmGlobalUsers.CurrentUser.Name)
          PopupList.value = GameHelperNet.Data.FmGlobalUsers.CurrentUser.Name;
      }
    }
  }
}

using LorroMex.GameHelper.Data;
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
  /// <summary>
  /// The user administration dialog: a letter keyboard types a user name, Ready adds that user
  /// (or picks the existing one) and makes it current.
  /// </summary>
  public class FmNguiUserInput : MonoBehaviour
  {
    private const string PrefabId = "UserInputComplete";

    public FmNguiKeyboard Keyboard;

    private GameObject root;
    private Callback readyCallback;

    public static void ShowUserInput(Callback readyCallback)
    {
      var prefabScript = FmLoadPrefab.LoadPrefabWithScript<FmNguiUserInput>(PrefabId);
      if (prefabScript == null)
        return;

      var script = prefabScript.Script;
      script.root = prefabScript.PrefabRoot;
      script.readyCallback = readyCallback;
      // Set before the keyboard's Start, which builds the keys.
      script.Keyboard.AdditionalKeys = new[]
        {
          new FmNguiKeyboardButtonDef { TextToShow = "Entf" },
          new FmNguiKeyboardButtonDef { TextToShow = "Enter" }
        };
      script.Keyboard.FinishedCallback = script.Ready;
    }

    /// <summary>
    /// Without a name nothing happens and the dialog stays open.
    /// </summary>
    private void Ready(string userName)
    {
      if (string.IsNullOrEmpty(userName))
        return;

      FmGlobalUsers.AddUser(userName);
      FmGlobalUsers.SetCurrentUserFromUsername(userName);
      Destroy(root);
      if (readyCallback != null)
        readyCallback();
    }
  }
}

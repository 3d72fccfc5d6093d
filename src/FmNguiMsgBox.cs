using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
  /// <summary>
  /// A message box whose title and text are looked up by key. A button closes the box first and
  /// then runs its callback, so the callback may open the next box.
  /// </summary>
  public class FmNguiMsgBox : MonoBehaviour
  {
    private const string PrefabIdOk = "MsgBoxComplete";
    private const string PrefabIdYesNo = "YesNoMsgBoxComplete";

    private GameObject root;

    public static void ShowLocalizedMsgBox(string titleKey, string textKey, Callback ok)
    {
      var box = Show(PrefabIdOk, titleKey, textKey);
      if (box != null)
        box.AddButton("ButtonOk", ok);
    }

    public static void ShowLocalizedYesNoMsgBox(string titleKey, string textKey, Callback yes, Callback no)
    {
      var box = Show(PrefabIdYesNo, titleKey, textKey);
      if (box == null)
        return;
      box.AddButton("ButtonYes", yes);
      box.AddButton("ButtonNo", no);
    }

    private static FmNguiMsgBox Show(string prefabId, string titleKey, string textKey)
    {
      var prefabScript = FmLoadPrefab.LoadPrefabWithScript<FmNguiMsgBox>(prefabId);
      if (prefabScript == null)
        return null;

      prefabScript.Script.root = prefabScript.PrefabRoot;
      FmUILabel.SetText(prefabScript.PrefabRoot, "HeaderText", "{0}", Localization.Get(titleKey));
      FmUILabel.SetText(prefabScript.PrefabRoot, "Text", "{0}", Localization.Get(textKey));
      return prefabScript.Script;
    }

    private void AddButton(string buttonId, Callback callback)
    {
      FmUIButton.AddOnClickCallback(root, buttonId, delegate
        {
          Destroy(root);
          if (callback != null)
            callback();
        });
    }
  }
}

/*
 * Builds a full-screen or popup results window from a prefab, sets its title, and wires its OK
 * button and the Escape key to close it. Create instantiates the prefab and checks every required
 * child; if any piece is missing it returns null and leaves nothing behind. The four-argument
 * overload then fills the window's table from an item collection through the table controller.
 */
using UnityEngine;

using HelperNET = LorroMex.Helper;
using LocCommon = LorroMex.LocCommon;

namespace LorroMex.PlatformHelper
{
  public class FmNguiAutoMaskWindow
  {
    private const string ButtonId = "ButtonOk";
    private const string ButtonTextId = "LabelButtonOk";
    private const string ResourceIdFullScreen = "AutoMaskFullScreenWindowComplete";
    private const string ResourceIdPopup = "AutoMaskPopupWindowComplete";
    private const string TableId = "Table";
    private const string TitleId = "HeaderTitle";
    private const string WindowId = "AutoMaskWindow";

    private GameObject autoMaskWindow;
    private UIButton buttonRight;
    private UILabel labelButtonRight;
    private UILabel labelTitle;
    private GameObject root;
    private GameObject table;

    public static FmNguiAutoMaskWindow Create(bool fullscreen, string title, HelperNET.Callback callback)
    {
      var instance = new FmNguiAutoMaskWindow();
      if (!instance.Initialize(fullscreen, title, callback))
        return null;
      return instance;
    }

    public static void Create(bool fullscreen, string title, HelperNET.FmAutoMaskCollection itemCollection, HelperNET.Callback callback)
    {
      FmNguiAutoMaskWindow instance = Create(fullscreen, title, callback);
      if (instance == null)
        return;
      instance.AddItems(itemCollection);
    }

    /// <summary>
    /// Logs which named element was missing and returns false, so Initialize can chain its checks
    /// with ||.
    /// </summary>
    private bool Check(object elem, string name)
    {
      if (elem == null)
      {
        Debug.LogError(string.Format("{0}: {1} nicht gefunden!", GetType().Name, name));
        return false;
      }
      return true;
    }

    /// <summary>
    /// Both the OK button and the Escape handler use this; only the OK path also runs the caller's
    /// callback.
    /// </summary>
    private void DestroyWindow()
    {
      buttonRight.onClick.Clear();
      Object.DestroyImmediate(root);
    }

    private bool Initialize(bool fullscreen, string title, HelperNET.Callback callback)
    {
      string resourceId;
      if (fullscreen)
        resourceId = ResourceIdFullScreen;
      else
        resourceId = ResourceIdPopup;

      // Resources.Load returns null for an unknown id; the conditional avoids instantiating null,
      // so Check can log the id.
      var prefab = Resources.Load(resourceId);
      root = prefab == null ? null : (GameObject)Object.Instantiate(
        prefab,
        Vector3.zero,
        Quaternion.identity);

      if (!Check(root, resourceId))
        return false;

      // The chain stops at the first missing element. Only that element is logged, and the
      // half-built window is destroyed.
      if (!Check(autoMaskWindow = FmGameObject.FindInChildren(root, WindowId), WindowId) ||
          !Check(table = FmGameObject.FindInChildren(autoMaskWindow, TableId), TableId) ||
          !Check(labelTitle = FmFindComponent.FindInChildren<UILabel>(autoMaskWindow, TitleId), TitleId) ||
          !Check(labelButtonRight = FmFindComponent.FindInChildren<UILabel>(autoMaskWindow, ButtonTextId), ButtonTextId) ||
          !Check(buttonRight = FmFindComponent.FindInChildren<UIButton>(autoMaskWindow, ButtonId), ButtonId))
      {
        Object.DestroyImmediate(root);
        return false;
      }

      labelButtonRight.text = LocCommon.Translated.ButtonOk;
      labelTitle.text = title;

      // The caller's callback is added before the close delegate, so it comes earlier in the
      // button's onClick list; a null callback is skipped by AddOnClickCallback, which leaves only
      // the close action.
      FmUIButton.AddOnClickCallback(buttonRight, callback);
      FmUIButton.AddOnClickCallback(buttonRight,
        delegate { DestroyWindow(); });
      FmNguiEscHandler.Register(root, DestroyWindow);
      return true;
    }

    /// <summary>
    /// Expects the table child to carry an FmNguiAutoMaskTable; without it an error is logged and
    /// the window stays open with an empty table.
    /// </summary>
    private void AddItems(HelperNET.FmAutoMaskCollection itemCollection)
    {
      var controller = table.GetComponent<FmNguiAutoMaskTable>();
      if (controller == null)
      {
        Debug.LogError(string.Format("Das Tabellenobjekt im Automask-Fenster enthält kein 'FmNguiAutoMaskTable'." +
                                     "Skript"));
        return;
      }
      FmNguiAutoMaskControlFactory.AddItems(controller, itemCollection);
    }
  }
}

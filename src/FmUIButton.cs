/*
 * Wires plain callbacks to NGUI buttons, either given directly or found by name among a parent's
 * children.
 */
using UnityEngine;

using GameHelperNET = LorroMex.GameHelper;
using HelperNET = LorroMex.Helper;

namespace LorroMex.PlatformHelper
{
  public class FmUIButton
  {
    /// <summary>
    /// A null callback returns before any lookup, so no error is logged for it; a missing button
    /// logs the id and the parent's name.
    /// </summary>
    public static void AddOnClickCallback(GameObject parentGameObject, string buttonId, HelperNET.Callback callback)
    {
      if (callback == null)
        return;

      UIButton button = GetButton(parentGameObject, buttonId);
      if (button == null)
      {
        Debug.LogError(string.Format("FmNguiButton.AddCallback(): Kann die Komponente {0} in {1} nicht finden", buttonId, parentGameObject.name));
        return;
      }

      AddOnClickCallback(button, callback);
    }

    public static void AddOnClickCallback(UIButton button, HelperNET.Callback callback)
    {
      if (callback == null || button == null)
        return;

      // The callback is wrapped in an EventDelegate and appended, so earlier handlers stay and run
      // alongside it.
      button.onClick.Add(new EventDelegate(
        delegate
          {
            callback();
          }));
    }

    public static UIButton GetButton(GameObject parentGameObject, string buttonId)
    {
      return FmFindComponent.FindInChildren<UIButton>(parentGameObject, buttonId);
    }
  }
}

/*
 * Shows a feedback box prefab chosen by feedback type, sets its message and can move it to a given
 * height. The newest box's root is kept in a static field so Close can remove it, and OnDestroy
 * clears that field when the box goes away by other means.
 */
using UnityEngine;
using GameHelperNET = LorroMex.GameHelper;
using HelperNET = LorroMex.Helper;

namespace LorroMex.PlatformHelper
{
  public class FmNguiFeedbackMessage : MonoBehaviour
  {
    private static GameObject root;

    public static void Show(GameHelperNET.EFmFeedbackType feedbackType, string msg)
    {
      Show(feedbackType, msg, 0);
    }

    /// <summary>
    /// A yPos of 0 keeps the prefab's own tween positions; any other value pins both tween end
    /// points to that y, so the tween no longer changes the height.
    /// </summary>
    public static void Show(GameHelperNET.EFmFeedbackType feedbackType, string msg, int yPos)
    {
      string prefabName = GetPrefabName(feedbackType);
      var prefabScript = FmLoadPrefab.LoadPrefabWithScript<FmNguiFeedbackMessage>(prefabName);
      if (prefabScript == null)
        return;

      // A second Show overwrites root without closing the earlier box, so Close then removes only
      // the newest one.
      root = prefabScript.PrefabRoot;
      FmUILabel.SetText(root, "Label", msg);

      if (yPos != 0)
      {
        var window = FmGameObject.FindInChildren(root, "Window");
        if (window == null)
        {
          HelperNET.FmDebug.LogMethod(true, "GameObject 'Window' nicht gefunden");
          return;
        }
        var tweenPosition = window.GetComponent<TweenPosition>();
        tweenPosition.from.y = yPos;
        tweenPosition.to.y = yPos;
      }
    }

    public static void Close()
    {
      if (root != null)
      {
        Destroy(root);
        root = null;
      }
    }

    /// <summary>
    /// BadResult and any unlisted type both use the neutral box.
    /// </summary>
    private static string GetPrefabName(GameHelperNET.EFmFeedbackType feedbackType)
    {
      string prefabName = "FeedbackBoxNeutralComplete";
      switch (feedbackType)
      {
        case GameHelperNET.EFmFeedbackType.BadResult:
          return prefabName;
        case GameHelperNET.EFmFeedbackType.BestResult:
          return "FeedbackBoxBestResultComplete";
        case GameHelperNET.EFmFeedbackType.Encourage:
          return "FeedbackBoxEncourageComplete";
        case GameHelperNET.EFmFeedbackType.PersonalBestResult:
          return "FeedbackBoxPersonalBestResultComplete";
        case GameHelperNET.EFmFeedbackType.RelativeSuccess:
          return "FeedbackBoxRelativeSuccessComplete";
        default:
          return prefabName;
      }
    }

    private void OnDestroy()
    {
      root = null;
    }
  }
}

/*
 * Finds NGUI labels by name below a parent object and reads or formats their text, logging to both
 * the Unity console and the helper debug log when a label is missing.
 */
using System;
using UnityEngine;
using HelperNet = LorroMex.Helper;

namespace LorroMex.PlatformHelper
{
  public class FmUILabel
  {
    private static bool Check(UnityEngine.Object obj, GameObject parentGameObject, string labelId)
    {
      if (obj == null)
      {
        string msg = String.Format("SetText(): Kann die Komponente {0} in {1} nicht finden", labelId, parentGameObject.name);
        Debug.LogError(msg);
        HelperNet.FmDebug.LogMethod(true, msg);
        return false;
      }
      return true;
    }

    /// <summary>
    /// The text always goes through string.Format, even without values, so a null format becomes
    /// empty and literal braces must be doubled, otherwise string.Format throws a FormatException.
    /// </summary>
    public static void SetText(GameObject parentGameObject, string labelId, string format, params object[] values)
    {
      if (format == null)
        format = string.Empty;

      UILabel label = FindLabel(parentGameObject, labelId);
      if (label == null)
        return;

      label.text = string.Format(format, values);
    }

    public static void SetTextInFirstLabel(GameObject parentGameObject, string format, params object[] values)
    {
      if (format == null)
        format = string.Empty;

      // Looks only on parentGameObject itself, not in its children.
      UILabel label = parentGameObject.GetComponent<UILabel>();
      if (!Check(label, parentGameObject, "UILabel"))
        return;

      label.text = string.Format(format, values);
    }

    /// <summary>
    /// Returns null when the label is missing, after logging it.
    /// </summary>
    public static string GetText(GameObject parentGameObject, string labelId)
    {
      UILabel label = FindLabel(parentGameObject, labelId);
      if (label == null)
        return null;
      return label.text;
    }

    public static UILabel FindLabel(GameObject parentGameObject, string labelId)
    {
      UILabel label = FmFindComponent.FindInChildren<UILabel>(parentGameObject, labelId);
      if (Check(label, parentGameObject, labelId))
        return label;
      return null;
    }
  }
}

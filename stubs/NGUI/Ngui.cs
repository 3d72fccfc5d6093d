// Stand-in for the NGUI plug-in: UIRoot, UICamera, NGUIMath and Localization, with the members
// this project calls. Not NGUI's code; see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Scales itself so that one unit under it is one screen pixel.</summary>
public class UIRoot : MonoBehaviour
{
    private void Awake() => transform.localScale = Vector3.one * (2f / Screen.height);
}

public class UICamera : MonoBehaviour
{
    private static Camera current;

    /// <summary>The camera of the last event, else the first active UICamera's.</summary>
    public static Camera currentCamera
    {
        get
        {
            if (!current)
                current = FindObjectsOfType<UICamera>().Select(c => c.camera).FirstOrDefault(c => c);
            return current;
        }
        set { current = value; }
    }
}

public static class NGUIMath
{
    /// <summary>World-space bounds of all active widgets under the transform.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
    {
        var corners = WidgetsUnder(t.gameObject).SelectMany(w => w.worldCorners).ToList();
        if (corners.Count == 0)
            return new Bounds(t.position, Vector3.zero);
        var bounds = new Bounds(corners[0], Vector3.zero);
        foreach (var corner in corners)
            bounds.Encapsulate(corner);
        return bounds;
    }

    /// <summary>A screen position in the local space of relativeTo's parent.</summary>
    public static Vector3 ScreenToParentPixels(Vector2 pos, Transform relativeTo)
    {
        var world = StandIn.CameraFor(relativeTo.gameObject).ScreenToWorldPoint(pos);
        return relativeTo.parent != null ? relativeTo.parent.InverseTransformPoint(world) : world;
    }

    private static IEnumerable<UIWidget> WidgetsUnder(GameObject go)
    {
        if (!go.activeInHierarchy)
            return Enumerable.Empty<UIWidget>();
        var own = go.GetComponent<UIWidget>();
        var children = Enumerable.Range(0, go.transform.childCount).SelectMany(i => WidgetsUnder(go.transform.GetChild(i).gameObject));
        return own != null ? new[] { own }.Concat(children) : children;
    }
}

/// <summary>Texts by key from Resources/Localization.csv: KEY,Text lines under a header line.</summary>
public static class Localization
{
    private static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (texts == null)
            texts = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv")).Skip(1)
                .Where(line => line.Contains(','))
                .ToDictionary(line => line.Substring(0, line.IndexOf(',')), line => line.Substring(line.IndexOf(',') + 1).Trim('"'));
        return texts.TryGetValue(key, out var text) ? text : key;
    }
}

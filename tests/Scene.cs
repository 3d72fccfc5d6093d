using System.Linq;
using LorroMex.PlatformHelper;
using UnityEngine;

/// <summary>The game's part of a scene: a UIRoot with a camera that NGUI events go through.</summary>
static class Scene
{
    /// <summary>Empties the stand-in scene and returns the new UI camera's object.</summary>
    public static GameObject NewUiCamera()
    {
        StandIn.Clear();
        var root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        var camera = Child(root, "Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        return camera;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>Taps the first key showing that text; the key polls the mouse in the next frame.</summary>
    public static void Type(string shown)
    {
        StandIn.Tap(Object.FindObjectsOfType<FmNguiKeyboardButton>().First(k => k.TextToShow == shown).gameObject);
        StandIn.Frame();
    }
}

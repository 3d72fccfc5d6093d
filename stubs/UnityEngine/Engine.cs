// Stand-in for the Unity engine: camera, screen, colliders, input, time, debug output, audio and
// Resources, with the members this project calls. It draws and plays nothing. Not Unity's code;
// see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// A fixed 1024 by 768 screen, where Unity reports the size of the real window.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
    }

    /// <summary>An orthographic camera: the screen's height spans 2 * orthographicSize world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 1;

        private float WorldPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var d = world - transform.position;
            return new Vector3(d.x / WorldPerPixel + Screen.width / 2f, d.y / WorldPerPixel + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            var c = transform.position;
            return new Vector3(c.x + (screen.x - Screen.width / 2f) * WorldPerPixel,
                c.y + (screen.y - Screen.height / 2f) * WorldPerPixel, c.z + screen.z);
        }

        public Ray ScreenPointToRay(Vector3 screen) => new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), Vector3.forward);
    }

    public class Collider : Component
    {
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // The base collider never reports a hit in this stub, where Unity tests the ray
            // against the collider's shape.
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Slab test of the ray against the box in world space.</summary>
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            // Ignores the transform's rotation, so the box stays aligned to the world axes; Unity
            // rotates the box with its object.
            var half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            var c = transform.TransformPoint(center);
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) };
            float[] hi = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0 || near > maxDistance)
                return false;
            hitInfo.distance = Math.Max(near, 0);
            hitInfo.point = ray.origin + ray.direction * hitInfo.distance;
            return true;
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>Fed by StandIn.ReleaseKey and StandIn.Tap; each holds for one frame.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static bool mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// Any button other than 0 always gives false here, where Unity tracks each mouse button.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Time
    {
        /// <summary>Each StandIn frame lasts this long.</summary>
        public static float deltaTime => 0.05f;
    }

    public static class Application
    {
        /// <summary>
        /// Always false here; Unity gave true while a level was loading.
        /// </summary>
        public static bool isLoadingLevel => false;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Records the clips it plays, in order.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<string> Played = new List<string>();

        /// <summary>
        /// The clip is only recorded by name and volumeScale is ignored; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Played.Add(clip.name);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Reads the files of src/Resources, copied to the output folder: NAME.xml is a prefab, any
    /// other NAME.* a text or, for sounds, a clip.
    /// </summary>
    public static class Resources
    {
        private static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string name)
        {
            var prefab = Path.Combine(Folder, name + ".xml");
            if (File.Exists(prefab))
                return new GameObject(name, XElement.Load(prefab));
            var file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, name + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            if (new[] { ".wav", ".ogg", ".mp3" }.Contains(Path.GetExtension(file)))
                return new AudioClip { name = name };
            return new TextAsset { name = name, text = File.ReadAllText(file) };
        }

        public static T Load<T>(string name) where T : Object => Load(name) as T;
    }
}

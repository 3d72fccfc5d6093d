// Stand-in for the Unity player (the host side, for the example and the tests): it keeps the
// scene, builds prefabs from src/Resources/NAME.xml, runs frames, feeds input and prints the scene.
// Not Unity's code; see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> destroyLater = new List<Object>();
        private static readonly HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
        private static Vector3? mouseReleasedAt;
        private static List<MonoBehaviour> building;

        internal static void Register(GameObject go) => Objects.Add(go);

        /// <summary>
        /// Outside a prefab build, Awake runs here as soon as a behaviour is registered, whether or
        /// not its GameObject is active. Unity calls Awake only once the object is active.
        /// </summary>
        internal static void Register(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
                return;
            behaviours.Add(behaviour);
            if (building != null)
                building.Add(behaviour);
            else
                Call(behaviour, "Awake");
        }

        /// <summary>
        /// One frame: Start (once, before the first Update), Update and FixedUpdate of every active
        /// behaviour in the order they were made, then the pending destroys.
        /// </summary>
        public static void Frame()
        {
            Input.keysUp = new HashSet<KeyCode>(keysReleased);
            keysReleased.Clear();
            Input.mouseUp = mouseReleasedAt.HasValue;
            if (mouseReleasedAt.HasValue)
                Input.mousePosition = mouseReleasedAt.Value;
            mouseReleasedAt = null;

            var current = behaviours.ToArray();
            foreach (var behaviour in current)
            {
                if (!Runs(behaviour))
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (Runs(behaviour))
                    Call(behaviour, "Update");
            }
            // FixedUpdate runs exactly once per frame here, after every Update. Unity runs it on a
            // fixed time step, zero or more times per frame and before Update.
            foreach (var behaviour in current)
                if (Runs(behaviour) && behaviour.started)
                    Call(behaviour, "FixedUpdate");

            foreach (var obj in destroyLater.ToArray())
                DestroyNow(obj);
            destroyLater.Clear();
            Input.keysUp.Clear();
            Input.mouseUp = false;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>Escape and the other keys: GetKeyUp is true during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => keysReleased.Add(key);

        /// <summary>
        /// NGUI's press, release and click on the object, then the left mouse button released over
        /// it during the next frame, as seen through the camera of its UIRoot.
        /// </summary>
        public static void Tap(GameObject go)
        {
            // No raycast or collider hit test chooses the receiver here: the messages go straight
            // to this object's behaviours. NGUI's UICamera sends them to whatever its raycast
            // hits.
            var camera = CameraFor(go);
            if (camera != null)
            {
                var box = go.GetComponent<BoxCollider>();
                UICamera.currentCamera = camera;
                mouseReleasedAt = camera.WorldToScreenPoint(box != null ? go.transform.TransformPoint(box.center) : go.transform.position);
            }
            Send(go, "OnPress", true);
            Send(go, "OnPress", false);
            Send(go, "OnClick");
        }

        /// <summary>A behaviour destroyed by an earlier message of the same tap hears no more.</summary>
        private static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                if (behaviour && !behaviour.destroyPending)
                    Call(behaviour, message, args);
        }

        /// <summary>Destroys the whole scene.</summary>
        public static void Clear()
        {
            foreach (var go in Objects.Where(o => o.transform.parent == null).ToArray())
                DestroyNow(go);
            destroyLater.Clear();
            keysReleased.Clear();
            mouseReleasedAt = null;
            UICamera.currentCamera = null;
        }

        /// <summary>The scene as an indented tree, with each label's text and each control's value.</summary>
        public static string Dump()
        {
            var text = new StringBuilder();
            foreach (var go in Objects.Where(o => o.transform.parent == null))
                Dump(text, go, 0);
            return text.ToString();
        }

        private static void Dump(StringBuilder text, GameObject go, int depth)
        {
            text.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf)
                text.Append(" (inaktiv)");
            foreach (var c in go.components)
            {
                if (c is UILabel label)
                    text.Append(" \"").Append(label.text).Append('"');
                else if (c is UIToggle toggle)
                    text.Append(toggle.value ? " [x]" : " [ ]");
                else if (c is UISlider slider)
                    text.Append(" slider=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
                else if (c is UIPopupList popup)
                    text.Append(" popup=").Append(popup.value);
            }
            text.AppendLine();
            foreach (var child in go.transform.children)
                Dump(text, child.gameObject, depth + 1);
        }

        internal static Camera CameraFor(GameObject go)
        {
            var root = go.GetComponentInParent<UIRoot>();
            var camera = root != null ? root.GetComponentInChildren<Camera>() : null;
            return camera != null ? camera : UICamera.currentCamera;
        }

        private static bool Runs(MonoBehaviour b) => b && !b.destroyPending && b.enabled && b.gameObject.activeInHierarchy;

        internal static void DestroyLater(Object obj)
        {
            if (!obj)
                return;
            destroyLater.Add(obj);
            var go = obj as GameObject;
            foreach (var b in go != null ? Subtree(go).SelectMany(o => o.components.OfType<MonoBehaviour>()) : new[] { obj as MonoBehaviour })
                if (b != null)
                    b.destroyPending = true;
        }

        /// <summary>Takes the whole subtree and calls OnDestroy on its behaviours.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Finish(component);
                return;
            }
            var go = (GameObject)obj;
            go.transform.SetParent(null, false);
            var subtree = Subtree(go).ToList();
            foreach (var o in subtree)
            {
                o.destroyed = true;
                Objects.Remove(o);
            }
            foreach (var c in subtree.SelectMany(o => o.components).ToArray())
                Finish(c);
        }

        /// <summary>
        /// OnDestroy is called here on every destroyed behaviour, including ones whose object was
        /// never active. Unity calls it only for objects that were active before.
        /// </summary>
        private static void Finish(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                behaviours.Remove(b);
                Call(b, "OnDestroy");
            }
        }

        private static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Subtree(t.gameObject)));

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls the method of that name, public or private, declared on the type or a base.</summary>
        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                methods[key] = method;
            }
            if (method == null)
                return;
            var count = method.GetParameters().Length;
            if (count != args.Length && count != 0)
                return;
            try
            {
                method.Invoke(target, count == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Builds a live object tree from prefab XML: GameObject elements nest, any other element
        /// is a component whose attributes set its public fields and properties. Awake runs once
        /// the whole tree is set.
        /// </summary>
        internal static GameObject Build(XElement prefab)
        {
            var outer = building;
            building = new List<MonoBehaviour>();
            var settings = new List<(Component, XElement)>();
            var root = Build(prefab, null, settings);
            foreach (var (component, element) in settings)
                foreach (var attribute in element.Attributes())
                    Set(component, attribute.Name.LocalName, attribute.Value, root);
            var made = building;
            building = outer;
            // Awake runs here on behaviours built under an element with active="false" too, unlike
            // Unity.
            foreach (var behaviour in made)
                Call(behaviour, "Awake");
            return root;
        }

        private static GameObject Build(XElement element, Transform parent, List<(Component, XElement)> settings)
        {
            var go = new GameObject((string)element.Attribute("name"));
            go.transform.SetParent(parent, false);
            if (element.Attribute("position") != null)
                go.transform.localPosition = (Vector3)Parse(typeof(Vector3), (string)element.Attribute("position"), null);
            if (element.Attribute("scale") != null)
                go.transform.localScale = (Vector3)Parse(typeof(Vector3), (string)element.Attribute("scale"), null);
            if ((string)element.Attribute("active") == "false")
                go.SetActive(false);
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "GameObject")
                    Build(child, go.transform, settings);
                else
                    settings.Add((go.AddComponent(FindType(child.Name.LocalName)), child));
            }
            return go;
        }

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        private static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out var type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                types[name] = type ?? throw new ArgumentException("Prefab: unknown component " + name);
            }
            return type;
        }

        private static void Set(Component component, string name, string value, GameObject root)
        {
            var type = component.GetType();
            var field = type.GetField(name);
            var property = field == null ? type.GetProperty(name) : null;
            if (field == null && property == null)
                throw new ArgumentException($"Prefab: {type.Name} has no member {name}");
            var memberType = field?.FieldType ?? property.PropertyType;
            if (memberType == typeof(List<EventDelegate>))
            {
                var list = (List<EventDelegate>)(field?.GetValue(component) ?? property.GetValue(component));
                foreach (var binding in value.Split(';'))
                {
                    // "Object/Component.Method" names another object of the same prefab.
                    var slash = binding.LastIndexOf('/');
                    var target = slash < 0 ? component.gameObject : (GameObject)Parse(typeof(GameObject), binding.Substring(0, slash), root);
                    var parts = binding.Substring(slash + 1).Split('.');
                    list.Add(new EventDelegate((MonoBehaviour)target.GetComponent(FindType(parts[0])), parts[1]));
                }
                return;
            }
            var parsed = Parse(memberType, value, root);
            if (field != null)
                field.SetValue(component, parsed);
            else
                property.SetValue(component, parsed);
        }

        private static object Parse(Type type, string value, GameObject root)
        {
            var numbers = value.Split(',').Select(v => float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0).ToArray();
            if (type == typeof(string))
                return value;
            if (type == typeof(bool))
                return bool.Parse(value);
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(Vector3))
                return new Vector3(numbers[0], numbers.ElementAtOrDefault(1), numbers.ElementAtOrDefault(2));
            if (type == typeof(Vector2))
                return new Vector2(numbers[0], numbers.ElementAtOrDefault(1));
            if (type == typeof(Color))
                return new Color(numbers[0], numbers[1], numbers[2], numbers.Length > 3 ? numbers[3] : 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var target = Subtree(root).FirstOrDefault(o => o.name == value)
                    ?? throw new ArgumentException("Prefab: no object named " + value);
                return type == typeof(GameObject) ? target : (object)target.GetComponent(type);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}

// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the members this project calls. The scene they live in is kept by StandIn.
// Not Unity's code; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>A destroyed object equals null and is false, as in Unity.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        /// <summary>Makes a live copy of a prefab loaded by Resources.Load.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a prefab loaded from an .xml resource can be copied here; for null or anything
            // else this stub logs an error and returns null, where Unity throws on null and can
            // copy any object, scene objects and components included.
            if (!(original is GameObject prefab) || prefab.prefabXml == null)
            {
                Debug.LogError("Instantiate: the object to instantiate is null or no prefab");
                return null;
            }
            var copy = StandIn.Build(prefab.prefabXml);
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Destroys at the end of the current frame.</summary>
        public static void Destroy(Object obj) => StandIn.DestroyLater(obj);

        public static void DestroyImmediate(Object obj) => StandIn.DestroyNow(obj);

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var live = StandIn.Objects.Where(go => go.activeInHierarchy);
            if (typeof(T) == typeof(GameObject))
                return live.Cast<T>().ToArray();
            return live.SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly XElement prefabXml;
        private bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            StandIn.Register(this);
        }

        /// <summary>A prefab asset: not in the scene, only a template for Instantiate.</summary>
        internal GameObject(string name, XElement prefabXml)
        {
            // The prefab gets no transform and no components, unlike a Unity prefab asset, so only
            // Instantiate can use it.
            this.name = name;
            this.prefabXml = prefabXml;
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => required.m_Type0.IsInstanceOfType(c)))
                    AddComponent(required.m_Type0);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            StandIn.Register(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Depth first, this object first, active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            var own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public static GameObject Find(string name) =>
            StandIn.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Camera camera => GetComponent<Camera>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Awake, Start, Update, FixedUpdate, OnDestroy, OnPress and OnClick are found by name, public
    /// or private, and called by StandIn.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool destroyPending;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    /// <summary>Position and scale go through the parents; rotation is only stored.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Rotation is not applied, so children of a rotated parent sit as if it were unrotated;
        /// Unity rotates them.
        /// </summary>
        public Vector3 TransformPoint(Vector3 local) => position + Vector3.Scale(lossyScale, local);

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            var scale = lossyScale;
            var d = world - position;
            return new Vector3(d.x / scale.x, d.y / scale.y, scale.z == 0 ? 0 : d.z / scale.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            // Only the world position is restored; Unity also adjusts local rotation and scale to
            // keep them, so here the lossy scale changes with the new parent, e.g. a child of
            // scale 1 moved under a parent of scale 2 doubles in size.
            if (worldPositionStays)
                position = world;
        }
    }
}

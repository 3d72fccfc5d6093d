/*
 * Loads a prefab from Resources by name and instantiates it at the world origin, then parents it
 * if a parent is given. The script variants also look up a MonoBehaviour of type T in the new
 * instance and return the instance and the script together. Each failure logs an error and returns
 * null.
 */
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    /// <summary>
    /// Instantiates prefabs from Resources. The instance keeps the prefab's name, so
    /// FmGameObject.DestroyAllObjectsInScene can find it.
    /// </summary>
    public class FmLoadPrefab
    {
        /// <summary>
        /// Returned only when both the instance and its script exist.
        /// </summary>
        public class PrefabScript<T>
        {
            public GameObject PrefabRoot;
            public T Script;
        }

        public static GameObject LoadPrefab(GameObject parent, string name, bool resetTransform)
        {
            var prefab = Resources.Load(name);
            if (prefab == null)
            {
                Debug.LogError(string.Format("In den Ressourcen wurde '{0}' nicht gefunden!", name));
                return null;
            }

            // The instance starts at the world origin with no rotation. ConnectToParent keeps
            // these local values unless resetTransform is set.
            var instance = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            // Instantiate names the copy with a "(Clone)" suffix, and this line sets the name
            // back.
            instance.name = name;
            if (parent != null)
                FmGameObject.ConnectToParent(parent, instance, resetTransform);
            return instance;
        }

        /// <summary>
        /// With no parent and no reset, the instance stays at the world origin.
        /// </summary>
        public static PrefabScript<T> LoadPrefabWithScript<T>(string name) where T : MonoBehaviour
        {
            return LoadPrefabWithScript<T>(null, name, false);
        }

        /// <summary>
        /// With a parent, the instance is reset to the parent's origin at scale one.
        /// </summary>
        public static PrefabScript<T> LoadPrefabWithScript<T>(GameObject parent, string name) where T : MonoBehaviour
        {
            return LoadPrefabWithScript<T>(parent, name, true);
        }

        /// <summary>
        /// The script may sit on the root or on any child. Without it the instance is destroyed.
        /// </summary>
        public static PrefabScript<T> LoadPrefabWithScript<T>(GameObject parent, string name, bool resetTransform) where T : MonoBehaviour
        {
            var root = LoadPrefab(parent, name, resetTransform);
            if (root == null)
                return null;

            // The search starts at the root and then goes through its children.
            var script = root.GetComponentInChildren<T>();
            if (script == null)
            {
                Debug.LogError(string.Format("Das Prefab '{0}' enthält kein Skript '{1}'!", name, typeof(T).Name));
                // DestroyImmediate removes the failed instance before null is returned, so no
                // half-built object is left in the scene.
                Object.DestroyImmediate(root);
                return null;
            }
            return new PrefabScript<T> { PrefabRoot = root, Script = script };
        }
    }
}

using UnityEngine;

namespace LorroMex.PlatformHelper
{
    public class FmGameObject
    {
        /// <summary>
        /// Depth first over all descendants, inactive ones included; null if none has the name.
        /// </summary>
        public static GameObject FindInChildren(GameObject parent, string name)
        {
            var transform = parent.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i).gameObject;
                if (child.name == name)
                    return child;
                var found = FindInChildren(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Keeps the child's local values; resetTransform puts it at the parent's origin with
        /// scale one.
        /// </summary>
        public static void ConnectToParent(GameObject parent, GameObject child, bool resetTransform)
        {
            child.transform.SetParent(parent.transform, false);
            if (resetTransform)
            {
                child.transform.localPosition = Vector3.zero;
                child.transform.localScale = Vector3.one;
            }
        }

        public static void SetVisibility(GameObject parent, string childName, bool visible)
        {
            var child = FindInChildren(parent, childName);
            if (child == null)
            {
                Debug.LogError(string.Format("SetVisibility(): Kann {0} in {1} nicht finden", childName, parent.name));
                return;
            }
            child.SetActive(visible);
        }

        /// <summary>
        /// Destroys at once, so an object loaded right after is the only one left. Only active
        /// objects are found.
        /// </summary>
        public static void DestroyAllObjectsInScene(string name)
        {
            foreach (var transform in Object.FindObjectsOfType<Transform>())
            {
                // An object below one destroyed before is already gone.
                if (transform != null && transform.name == name)
                    Object.DestroyImmediate(transform.gameObject);
            }
        }
    }
}

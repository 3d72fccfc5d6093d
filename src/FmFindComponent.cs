using UnityEngine;

namespace LorroMex.PlatformHelper
{
    public class FmFindComponent
    {
        /// <summary>
        /// The component T on the descendant of that name; null when either is missing.
        /// </summary>
        public static T FindInChildren<T>(GameObject parent, string name) where T : Component
        {
            var child = FmGameObject.FindInChildren(parent, name);
            if (child == null)
                return null;
            return child.GetComponent<T>();
        }
    }
}

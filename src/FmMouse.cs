using UnityEngine;

namespace LorroMex.PlatformHelper
{
    public class FmMouse
    {
        /// <summary>
        /// True in the frame the left button is released over the object's collider, as seen
        /// through the camera.
        /// </summary>
        public static bool IsGameObjectClicked(Camera camera, GameObject gameObject)
        {
            if (camera == null || gameObject == null || !Input.GetMouseButtonUp(0))
                return false;

            var collider = gameObject.GetComponent<Collider>();
            if (collider == null)
                return false;

            RaycastHit hit;
            return collider.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue);
        }
    }
}

using UnityEngine;

namespace LorroMex.PlatformHelper
{
    public class FmNguiTools
    {
        /// <summary>
        /// The widget's bounds in world space, spanned by its bottom-left and top-right corners.
        /// </summary>
        public static Bounds GetWidgetBounds(UIWidget widget)
        {
            var corners = widget.worldCorners;
            var bounds = new Bounds(corners[0], Vector3.zero);
            bounds.Encapsulate(corners[2]);
            return bounds;
        }
    }
}

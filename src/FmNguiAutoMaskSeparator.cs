/*
 * Appends one separator prefab to the container; the result is not checked.
 */
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskSeparator
    {
        const string ResourceId = "AutoMaskSeparator";
        
        public static void Add(IFmAutoMaskContainer container)
        {
            FmNguiAutoMaskPrefab.AddPrefab(container, FmNguiAutoMaskSeparator.ResourceId);
        }
    }
}

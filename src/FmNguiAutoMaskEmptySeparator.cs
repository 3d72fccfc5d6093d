/*
 * Adds NumberOfLines copies of the empty separator prefab to the container; a count of zero or
 * less adds none.
 */
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskEmptySeparator
    {
        const string ResourceId = "AutoMaskEmptySeparator";
        
        public static void Add(IFmAutoMaskContainer container, FmAutoMaskEmptySeparator data)
        {
            for(var i = 0; i < data.NumberOfLines; i++)
            {
                FmNguiAutoMaskPrefab.AddPrefab(container, FmNguiAutoMaskEmptySeparator.ResourceId);
            }
        }
    }
}

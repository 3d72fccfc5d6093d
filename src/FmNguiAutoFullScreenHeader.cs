/*
 * Loads the full-screen header prefab, appends it to the given container and writes the title into
 * its first label; if loading fails, nothing is added.
 */
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoFullScreenHeader
    {
        const string ResourceId = "AutoMaskFullScreenHeader";
    
        public static void Add(IFmAutoMaskContainer container, string title)
        {
            var childObject = FmNguiAutoMaskPrefab.AddPrefab(container, ResourceId);
            if(childObject == null)
                return;
            
            FmUILabel.SetTextInFirstLabel(childObject, title);
        }
    }
}

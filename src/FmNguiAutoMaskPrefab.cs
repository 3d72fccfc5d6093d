/*
 * Shared helper for the auto-mask builders: loads a prefab by name, with or without a typed script
 * component, and hands the result to the container. A failed load returns null so callers can stop
 * early.
 */
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskPrefab
    {
        public static FmLoadPrefab.PrefabScript<TScript> AddPrefabWithScript<TScript>(IFmAutoMaskContainer container, string prefabName) where TScript : MonoBehaviour
        {
            var prefabScript = FmLoadPrefab.LoadPrefabWithScript<TScript>(null, prefabName, false);
            if(prefabScript == null)
                return null;
            
            AddGameObject(container, prefabScript.PrefabRoot);
            return prefabScript;
        }
        
        /// <summary>
        /// The loaded object is returned even when the container is null and it could not be
        /// attached.
        /// </summary>
        public static GameObject AddPrefab(IFmAutoMaskContainer container, string prefabName)
        {
            var prefab = FmLoadPrefab.LoadPrefab(null, prefabName, false);
            if(prefab == null)
                return null;
    
            AddGameObject(container, prefab);
            return prefab;
        }
        
        public static void AddGameObject(IFmAutoMaskContainer container, GameObject child)
        {
            // Both checks only log and return, so a null argument never reaches the container.
            if(container == null)
            {
                FmDebug.LogMethod(true, "Für das Container-Objekt wurde null übergeben!");
                return;
            }
            
            if(child == null)
            {
                FmDebug.LogMethod(true, "Für das Child-Objekt wurde null übergeben!");
                return;
            }
            
            container.AddGameObject(child);
        }
    }
}

using UnityEngine;

namespace LorroMex.PlatformHelper
{
    /// <summary>
    /// Takes the rows of an auto mask and lays them out.
    /// </summary>
    public interface IFmAutoMaskContainer
    {
        void AddGameObject(GameObject child);
    }
}

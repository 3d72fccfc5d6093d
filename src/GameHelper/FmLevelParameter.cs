/*
 * Holds one mutable LevelPercent value and sets no range on it.
 */
namespace LorroMex.GameHelper
{
    public class FmLevelParameter
    {
        public float LevelPercent { get; set; }
    }
}

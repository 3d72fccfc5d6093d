namespace LorroMex.GameHelper
{
    /// <summary>
    /// One user's game settings.
    /// </summary>
    public class QuavaDorConfig
    {
        public int VariationNumber { get; set; }
    }
}

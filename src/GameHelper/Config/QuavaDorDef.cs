using System.Collections.Generic;

namespace LorroMex.GameHelper.Config
{
    /// <summary>
    /// The game definition: its variations in order, and which variations share a highscore list.
    /// </summary>
    public class QuavaDorDef
    {
        private readonly Dictionary<int, int> highscoreVariationIds = new Dictionary<int, int>();

        public QuavaDorDef(params QuavaDorVariation[] variations)
        {
            Variations = new List<QuavaDorVariation>(variations);
        }

        public List<QuavaDorVariation> Variations { get; private set; }

        /// <summary>
        /// Results of variationId go into the highscore list of highscoreVariationId.
        /// </summary>
        public void SetVariationIdForHighscore(int variationId, int highscoreVariationId)
        {
            highscoreVariationIds[variationId] = highscoreVariationId;
        }

        public int GetVariationIdForHighscore(int variationId)
        {
            int highscoreVariationId;
            if (highscoreVariationIds.TryGetValue(variationId, out highscoreVariationId))
                return highscoreVariationId;
            return variationId;
        }
    }
}

using System.Collections.Generic;

namespace LorroMex.GameHelper.Config
{
    /// <summary>
    /// The variations offered for selection: the definition's in order, after an "all variations"
    /// entry with id 0 when asked for and the game has two or more.
    /// </summary>
    public class QuavaDorVariationList
    {
        private readonly List<QuavaDorVariation> variations = new List<QuavaDorVariation>();

        public QuavaDorVariationList(QuavaDorDef def, bool showAllVariationsEntryIfPossible)
        {
            if (showAllVariationsEntryIfPossible && def.Variations.Count >= 2)
                variations.Add(new QuavaDorVariation(0, LocCommonGame.Translated.AllVariations, string.Empty));
            variations.AddRange(def.Variations);
        }

        public QuavaDorVariation GetVariationFromName(string name)
        {
            return variations.Find(variation => variation.Name == name);
        }

        public QuavaDorVariation GetVariationFromId(int id)
        {
            return variations.Find(variation => variation.Id == id);
        }

        public List<string> GetNames()
        {
            return variations.ConvertAll(variation => variation.Name);
        }
    }
}

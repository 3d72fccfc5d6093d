/*
 * An immutable variation whose id, name and description are set once. QuavaDorVariationList finds
 * entries by Id or Name.
 */
namespace LorroMex.GameHelper.Config
{
    public class QuavaDorVariation
    {
        public QuavaDorVariation(int id, string name, string description)
        {
            Id = id;
            Name = name;
            Description = description;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
    }
}

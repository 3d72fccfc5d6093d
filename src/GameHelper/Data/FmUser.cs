/*
 * An immutable user record; FmGlobalUsers finds users by Name.
 */
namespace LorroMex.GameHelper.Data
{
    public class FmUser
    {
        public FmUser(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

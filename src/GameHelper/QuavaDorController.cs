using LorroMex.Helper;

namespace LorroMex.GameHelper
{
    /// <summary>
    /// The game's controller as the views see it: they report the player's requests through it.
    /// </summary>
    public class QuavaDorController
    {
        public event Callback HighScoreViewRequested;

        public void RequestHighScoreView()
        {
            if (HighScoreViewRequested != null)
                HighScoreViewRequested();
        }
    }
}

using System.Collections.Generic;
using LorroMex.GameHelper.Config;

namespace LorroMex.GameHelper
{
    /// <summary>
    /// The running game: its definition and each user's settings. The last one created is
    /// Instance.
    /// </summary>
    public class FmAppController
    {
        private readonly Dictionary<int, QuavaDorConfig> gameConfigs = new Dictionary<int, QuavaDorConfig>();

        public FmAppController(QuavaDorDef gameDef)
        {
            GameDef = gameDef;
            Instance = this;
        }

        public static FmAppController Instance { get; private set; }

        public QuavaDorDef GameDef { get; private set; }

        /// <summary>
        /// Made on the first request for a user, starting at the game's first variation.
        /// </summary>
        public QuavaDorConfig GetGameConfig(int userId)
        {
            QuavaDorConfig config;
            if (!gameConfigs.TryGetValue(userId, out config))
            {
                config = new QuavaDorConfig { VariationNumber = GameDef.Variations[0].Id };
                gameConfigs[userId] = config;
            }
            return config;
        }
    }
}

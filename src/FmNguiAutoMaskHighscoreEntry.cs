/*
 * Builds one highscore row. It loads the row prefab and attaches it to the container. It fills the
 * rank, date, user, level and points labels from the view data and shows the line background only
 * when IsLastResult is true. It returns the row object, or null if the prefab could not be loaded.
 */
using LorroMex.GameHelper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskHighscoreEntry
    {
        const string ResourceId = "HighscoreEntry";
        const string BackgroundId = "LineBackground";
        const string DateId = "05Date";
        const string LevelId = "04Level";
        const string PointsId = "03Points";
        const string RankId = "01Rank";
        const string UserId = "02User";
        
        
        public static GameObject Add(IFmAutoMaskContainer container, FmHighscoreEntryViewData data)
        {
            var childObject = FmNguiAutoMaskPrefab.AddPrefab(container, ResourceId);
            if(childObject == null)
                return null;
    
            FmUILabel.SetText(childObject, RankId, data.Rank);
            FmUILabel.SetText(childObject, DateId, data.Date);
            FmUILabel.SetText(childObject, UserId, data.UserName);
            FmUILabel.SetText(childObject, LevelId, data.Level);
            FmUILabel.SetText(childObject, PointsId, data.Points);
            FmGameObject.SetVisibility(childObject, BackgroundId, data.IsLastResult);
            
            return childObject;
        }
    }
}

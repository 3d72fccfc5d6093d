/*
 * Adds the highscore table's title row and sets its level column heading to the translated level
 * text, or clears it when showLevel is false so that column has no heading.
 */
using LorroMex.GameHelper;
using LorroMex.LocCommonGame;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskHighscoreTableHeader
    {
        const string ResourceId = "HighscoreTitle";
        const string LevelId = "04Level";
        const string ResultId = "03Points";
        
        public static void Add(IFmAutoMaskContainer container, bool showLevel)
        {
            var childObject = FmNguiAutoMaskPrefab.AddPrefab(container, ResourceId);
            if(childObject == null)
                return;
            
            if(showLevel == false)
            {
                FmUILabel.SetText(childObject, LevelId, string.Empty);
            }
            else
            {
                FmUILabel.SetText(childObject, LevelId, Translated.Level);
            }
        }   
    }
}

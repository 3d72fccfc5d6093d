namespace LorroMex.GameHelper
{
    /// <summary>
    /// One highscore row as shown, every column already formatted.
    /// </summary>
    public class FmHighscoreEntryViewData
    {
        public string Rank { get; set; }
        public string Date { get; set; }
        public string UserName { get; set; }
        public string Level { get; set; }
        public string Points { get; set; }
        public bool IsLastResult { get; set; }
    }
}

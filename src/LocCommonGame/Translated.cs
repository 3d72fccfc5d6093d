namespace LorroMex.LocCommonGame
{
    /// <summary>
    /// Common texts of the games' own screens.
    /// </summary>
    public static class Translated
    {
        public const string UserAdministration = "Benutzerverwaltung";
        public const string Level = "Level";
        public const string Del = "Entf";
        public const string Points = "Punkte";
        public const string AllVariations = "Alle Varianten";
    }
}

/*
 * Button labels, titles and a no-internet message as German constants. Because they are const,
 * their values are built into each caller when it is compiled.
 */
namespace LorroMex.LocCommon
{
    /// <summary>
    /// Common texts of all games.
    /// </summary>
    public static class Translated
    {
        public const string ButtonOk = "OK";
        public const string ButtonReady = "Fertig";
        public const string TitleResults = "Ergebnisse";
        public const string InternetConnection = "Internetverbindung";
        public const string NoInternetMsg = "Es besteht keine Verbindung zum Internet.";
    }
}

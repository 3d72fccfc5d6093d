/*
 * The log file path is read on each access, so a changed FmLogging.LogfilePath shows here too.
 */
using LorroMex.Helper;

namespace LorroMex.GameHelper
{
    public static class FmAppPath
    {
        public static class Data
        {
            /// <summary>
            /// The same file as FmLogging.LogfilePath.
            /// </summary>
            public static string LogfileApplication
            {
                get { return FmLogging.LogfilePath; }
            }
        }
    }
}

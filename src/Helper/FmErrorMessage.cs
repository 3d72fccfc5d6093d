using System;

namespace LorroMex.Helper
{
    public class FmErrorMessage
    {
        /// <summary>
        /// Writes "title: message" to standard error and to the log file.
        /// </summary>
        public static void Show(string title, string format, params object[] args)
        {
            var text = string.Format("{0}: {1}", title, string.Format(format, args));
            Console.Error.WriteLine(text);
            FmLogging.WriteLine(text);
        }
    }
}

/*
 * Appends time-stamped lines to one log file whose path can be replaced at runtime. Each write
 * opens and closes the file, so no handle is held between calls.
 */
using System;
using System.Globalization;
using System.IO;

namespace LorroMex.Helper
{
    /// <summary>
    /// The application's log file: one time-stamped line per entry.
    /// </summary>
    public class FmLogging
    {
        /// <summary>
        /// Defaults to a file in a folder under the user's local application data folder.
        /// </summary>
        public static string LogfilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LorroMex", "Logfile.txt");

        public static void WriteLine(string line)
        {
            // Missing folders are created first, because AppendAllText fails when the directory
            // does not exist.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogfilePath)));
            // The invariant culture keeps the timestamp format the same under any user locale.
            File.AppendAllText(LogfilePath, string.Format("{0} {1}{2}",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), line, Environment.NewLine));
        }

        public static void DeleteLogfile()
        {
            if (File.Exists(LogfilePath))
                File.Delete(LogfilePath);
        }
    }
}

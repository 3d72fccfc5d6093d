using UnityEngine;

namespace LorroMex.Web.Mail
{
    /// <summary>
    /// Server, user and password for the error mail, from the "Key=Value" lines of
    /// Resources/WebSettings.
    /// </summary>
    public class MobErrCred
    {
        public static string gr()
        {
            return Setting("Server");
        }

        public static string gu()
        {
            return Setting("User");
        }

        public static string gp()
        {
            return Setting("Password");
        }

        /// <summary>
        /// The value of key in the settings file; null when it has no such line.
        /// </summary>
        internal static string Setting(string key)
        {
            foreach (var line in Resources.Load<TextAsset>("WebSettings").text.Split('\n'))
            {
                var parts = line.Split(new[] { '=' }, 2);
                if (parts.Length == 2 && parts[0].Trim() == key)
                    return parts[1].Trim();
            }
            return null;
        }
    }
}

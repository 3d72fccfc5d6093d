using System.Collections.Generic;

namespace LorroMex.GameHelper.Data
{
    /// <summary>
    /// The users of the application; the first one added is current until another is chosen.
    /// </summary>
    public static class FmGlobalUsers
    {
        private static readonly List<FmUser> users = new List<FmUser>();

        public static FmUser CurrentUser { get; private set; }

        /// <summary>
        /// Counts from 1 in the order the users were added; 0 while there is none.
        /// </summary>
        public static int CurrentUserId
        {
            get { return users.IndexOf(CurrentUser) + 1; }
        }

        public static void AddUser(string name)
        {
            if (FindUser(name) != null)
                return;
            users.Add(new FmUser(name));
            if (CurrentUser == null)
                CurrentUser = users[0];
        }

        public static List<string> GetUserNameList()
        {
            return users.ConvertAll(user => user.Name);
        }

        public static bool SetCurrentUserFromUsername(string name)
        {
            var user = FindUser(name);
            if (user == null)
                return false;
            CurrentUser = user;
            return true;
        }

        private static FmUser FindUser(string name)
        {
            return users.Find(user => user.Name == name);
        }
    }
}

using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>
    /// Whether a user is signed in.
    /// </summary>
    public static class AboutController
    {
        /// <summary>True while a real user (not the configuration account) is signed in.</summary>
        public static bool IsLoggedIn()
        {
            return UserContext.getInstance().IsUserLoggedIn;
        }
    }
}

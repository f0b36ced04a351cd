using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Login
{
    public static partial class AuthorizationManager
    {
        /// <summary>The logged-in user's level for the secured item.</summary>
        public static AuthLevelEnum GetAuthLevelCurrentUser(string authItemName)
        {
            return GetAuthLevel(UserContext.getInstance().userDetail, authItemName);
        }
    }
}

using System;
using System.Linq;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>What a user may do with a secured screen element.</summary>
    public enum AuthLevelEnum
    {
        Full,
        Disabled,
        Hidden,
        DisabledWithPasswordChars
    }

    /// <summary>
    /// The current user's rights on secured items (AuthItem), from the levels (AuthLevel) assigned to user
    /// groups (AuthAssignment).
    /// </summary>
    public static partial class AuthorizationManager
    {
        // From least to most restrictive.
        private static readonly AuthLevelEnum[] Restriction = { AuthLevelEnum.Full, AuthLevelEnum.Disabled, AuthLevelEnum.DisabledWithPasswordChars, AuthLevelEnum.Hidden };

        /// <summary>
        /// The user's level for the item. Each of the user's groups has the level assigned to it for
        /// the item (Full when none is), and the user gets the least restrictive of them; an item that is not
        /// secured, or asked with no user logged in, is Full.
        /// </summary>
        private static AuthLevelEnum GetAuthLevel(ApplicationUser user, string authItemName)
        {
            if (user == null || user.USER_X_USER_GROUP.Count == 0)
                return AuthLevelEnum.Full;
            RISDataStore store = RISDataStore.getInstance();
            AuthItem items = (AuthItem)store.getLookupTable(new AuthItem().DataSetName);
            var item = items.AUTH_ITEM.FirstOrDefault(i => !i.IsNAMENull() && i.NAME == authItemName);
            if (item == null)
                return AuthLevelEnum.Full;

            AuthAssignment assignments = (AuthAssignment)store.getLookupTable(new AuthAssignment().DataSetName);
            AuthLevel levels = (AuthLevel)store.getLookupTable(new AuthLevel().DataSetName);
            return user.USER_X_USER_GROUP.Select(g =>
            {
                var assigned = assignments.AUTH_ASSIGNMENT.FirstOrDefault(a => !a.IsAUTH_ITEM_KEYNull() && a.AUTH_ITEM_KEY == item.AUTH_ITEM_KEY
                                                                              && !a.IsUSER_GROUP_KEYNull() && a.USER_GROUP_KEY == g.USER_GROUP_KEY);
                var level = assigned == null || assigned.IsAUTH_LEVEL_KEYNull() ? null : levels.AUTH_LEVEL.FindByAUTH_LEVEL_KEY(assigned.AUTH_LEVEL_KEY);
                return level == null || level.IsNAMENull() ? AuthLevelEnum.Full : (AuthLevelEnum)Enum.Parse(typeof(AuthLevelEnum), level.NAME, true);
            }).OrderBy(l => Array.IndexOf(Restriction, l)).First();
        }
    }
}

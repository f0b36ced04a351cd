namespace Velneto.RISr2.velvoNor.Utils
{
    public partial class UserPreferenceContainer
    {
        /// <summary>The logged-in user's preferences.</summary>
        public static UserPreferenceContainer getInstance()
        {
            // Uses the logged-in user's details; other details of that user reload the preferences
            // and drop unsaved changes.
            return getInstance(UserContext.getInstance().userDetail);
        }
    }
}

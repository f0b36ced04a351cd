/*
 * Static helpers behind the password dialog: rule values copied from GUIConfiguration, a rule
 * check for new passwords, and reads and writes of a user's row through RISDataStore. Typed
 * passwords are passed with the user ID through PasswordGenerator.GeneratePassword, and that
 * result is what gets stored and compared. LoadProperties must be called before
 * PasswordIntegrityCheck or the rule getters give meaningful values; until then every rule is off.
 * Saving a password also replaces the store credentials and the cached user details in
 * UserContext.
 */
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Utils;
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Velneto.RISr2.velvoNor.Login
{
  public class PasswordTools
  {
    /// <summary>
    /// Process-wide rule values filled only by LoadProperties; the zero and false defaults disable
    /// every check.
    /// </summary>
    private static Int32 iPasswordMinLength = 0;
    private static Int32 iPasswordWarningDays = 0;
    private static bool bPasswordCapsRequired = false;
    private static bool bPasswordNumRequired = false;
    private const string PASSWORD_LENGTH = "PasswordMinLength";
    private const string PASSWORD_WARNING_DAYS = "PasswordWarningDays";
    private const string PASSWORD_CAPS_REQUIRED = "PasswordCapsRequired";
    private const string PASSWORD_NUM_REQUIRED = "PasswordNumRequired";

    public static Int32 PasswordMinLength
    {
      get { return iPasswordMinLength; }
    }

    public static bool PasswordCapsRequired
    {
      get { return bPasswordCapsRequired; }
    }

    public static bool PasswordNumRequired
    {
      get { return bPasswordNumRequired; }
    }

    /// <summary>
    /// True on the expiry date itself as well as after it.
    /// </summary>
    public static bool PasswordExpired
    {
      get { return (DateTime.Today >= UserContext.getInstance().passwordExpiryDate); }
    }

    public static void LoadProperties()
    {
      iPasswordMinLength = GUIConfiguration.getInstance().PasswordMinLength;
      iPasswordWarningDays = GUIConfiguration.getInstance().PasswordWarningDays;
      bPasswordCapsRequired = GUIConfiguration.getInstance().PasswordCapsRequired;
      bPasswordNumRequired = GUIConfiguration.getInstance().PasswordNumRequired;
    }

    /// <summary>
    /// Checks capitals, then digits, then length, returning false at the first failure; [A-Z] and
    /// [0-9] match ASCII only. Example with minimum 8 and both flags on: "Passw0rd" passes,
    /// "password1" fails the capital check, and "Pass1" fails only because 5 &lt; 8.
    /// </summary>
    public static bool PasswordIntegrityCheck(string sNewPass)
    {
      if (bPasswordCapsRequired)
      {
        Regex objAlphaPatern = new Regex("[A-Z]");
        if (!objAlphaPatern.IsMatch(sNewPass))
        {
          return false;
        }
      }

      if (bPasswordNumRequired)
      {
        Regex objNumPatern = new Regex("[0-9]");
        if (!objNumPatern.IsMatch(sNewPass))
        {
          return false;
        }
      }

      if (iPasswordMinLength > sNewPass.Length)
      {
        return false;
      }

      return true;
    }

    public static bool SaveNewPassword(string sNewPwd, string sUser)
    {
      // The whole user table is loaded so the changed row can be merged into it and written back
      // with updateLookupTable.
      ApplicationUser dataset = new ApplicationUser();
      RISDataStore.getInstance().loadLookupTable(dataset);

      ApplicationUser newDataset = RISDataStore.getInstance().getUserDetailByUserID(sUser, true);
      // The generated value, not the typed text, is written and also becomes the credential secret
      // below.
      string newPassword = PasswordGenerator.GeneratePassword(sUser, sNewPwd);
      newDataset.APPLICATION_USER[0].PASSWORD = newPassword;
      newDataset.APPLICATION_USER[0].LAST_PASSWORD_CHANGE_DATE = System.DateTime.Today;

      dataset.Merge(newDataset);

      RISDataStore.getInstance().updateLookupTable(dataset);

      // The update above goes out with the old credentials; after this, store calls use Basic
      // credentials built from the new value for the store's Url.
      NetworkCredential nc = new NetworkCredential(sUser, newPassword);
      CredentialCache cc = new CredentialCache();
      cc.Add(new Uri(RISDataStore.getInstance().Url), "Basic", nc);
      RISDataStore.getInstance().Credentials = cc;
      UserContext.getInstance().networkCredentials = nc;
      // ApplicationUser contains hashed password so it is safe to read and store it for impersonation use later on
      UserContext.getInstance().userDetail = RISDataStore.getInstance().getUserDetailByUserID(sUser, true);
      UserPreferenceContainer.getInstance().UpdatePreferencesDataset(UserContext.getInstance().userDetail);

      // Returns true whenever no exception escapes; store failures reach the caller.
      return true;
    }

    public static bool SaveNewPassword(string sNewPwd)
    {
      return SaveNewPassword(sNewPwd, UserContext.getInstance().userID);
    }

    public static bool PasswordValid(string sPwd)
    {
      return PasswordValid(sPwd, UserContext.getInstance().userID);
    }

    /// <summary>
    /// Compares the generated value with the first row's stored PASSWORD; UserValid reports whether
    /// such a row exists.
    /// </summary>
    public static bool PasswordValid(string sPwd, string sUser)
    {
      ApplicationUser dataset = RISDataStore.getInstance().getUserDetailByUserID(sUser);
      string Password = PasswordGenerator.GeneratePassword(sUser, sPwd);

      if (Password == dataset.APPLICATION_USER[0].PASSWORD)
        return true;
      else
        return false;
    }

    public static bool UserValid(string sUser)
    {
      ApplicationUser dataset = RISDataStore.getInstance().getUserDetailByUserID(sUser);

      if (dataset.APPLICATION_USER.Count >= 1)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Backdates the last change date by PasswordDaysToExpiry days, so a setting of 90 stores today
    /// minus 90. Any exception is caught and reported as false, and UserContext is left unchanged.
    /// </summary>
    public static bool ForcePasswordExpire(string sUser)
    {
      try
      {
        ApplicationUser userToWork = RISDataStore.getInstance().getUserDetailByUserID(sUser, true);

        ApplicationUser dataset = new ApplicationUser();
        RISDataStore.getInstance().loadLookupTable(dataset);

        userToWork.APPLICATION_USER[0].LAST_PASSWORD_CHANGE_DATE = System.DateTime.Today.AddDays(-GUIConfiguration.getInstance().PasswordDaysToExpiry);

        dataset.Merge(userToWork);

        RISDataStore.getInstance().updateLookupTable(dataset);

        return true;
      }
      catch
      {
        return false;
      }
    }

  }
}

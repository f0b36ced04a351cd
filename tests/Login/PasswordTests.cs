/*
 * Drives the password-change dialog and the login-time expiry path, then checks the stored hash
 * against PasswordGenerator.GeneratePassword of the upper-cased user ID and the password. Fill
 * types into the dialog's three text boxes and clicks submit. Stored re-reads the user's row from
 * the data store after each step. LogIn and the data folder come from the LoginData base. The
 * shared xUnit collection keeps these tests from running in parallel with other tests that use the
 * same folder.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Login
{
    [Collection("RIS data folder")]
    public class PasswordTests : LoginData
    {
        /// <summary>
        /// Find searches all child controls, because the second argument is true, and takes the
        /// first match; if a name is missing, the empty result makes the [0] index throw.
        /// </summary>
        private static void Fill(Form f, string oldPass, string newPass, string again)
        {
            f.Controls.Find("txtOldPass", true)[0].Text = oldPass;
            f.Controls.Find("txtNewPass1", true)[0].Text = newPass;
            f.Controls.Find("txtNewPass2", true)[0].Text = again;
            ((Button)f.Controls.Find("btnSubmit", true)[0]).PerformClick();
        }

        /// <summary>
        /// Goes through getUserDetailByUserID on each call, so every assertion reads the row as it
        /// stands after the last submit.
        /// </summary>
        private static ApplicationUser.APPLICATION_USERRow Stored(string user)
        {
            return RISDataStore.getInstance().getUserDetailByUserID(user).APPLICATION_USER[0];
        }

        [Fact]
        public void ChangePasswordChecksTheOldOneAndSavesTheNewHashAndDate()
        {
            LogIn("ann", "Secret1");
            PasswordChange dialog = new PasswordChange();
            dialog.Show();
            Assert.Contains("at least 6 characters", dialog.Controls.Find("lblPasswordRules", true)[0].Text);

            // Single() fails the test unless exactly one message text comes back from the
            // wrong-password attempt.
            Assert.Contains("The old password you supplied is incorrect", Dialogs.Answer(() => Fill(dialog, "wrong", "Newpass2", "Newpass2")).Single());
            Fill(dialog, "Secret1", "newpass", "newpass");   // breaks the rules: nothing saved
            // The hash still matches "Secret1", which shows that the rule-breaking attempt left
            // the row unchanged.
            Assert.Equal(PasswordGenerator.GeneratePassword("ANN", "Secret1"), Stored("ANN").PASSWORD);

            Fill(dialog, "Secret1", "Newpass2", "Newpass2");
            // A successful change closes and disposes the dialog.
            Assert.True(dialog.IsDisposed);
            Assert.Equal(PasswordGenerator.GeneratePassword("ANN", "Newpass2"), Stored("ANN").PASSWORD);
            Assert.Equal(DateTime.Today, Stored("ANN").LAST_PASSWORD_CHANGE_DATE);
            Assert.True(PasswordTools.PasswordValid("Newpass2"));
        }

        [Fact]
        public void PasswordRulesComeFromTheConfiguration()
        {
            PasswordTools.LoadProperties();
            Assert.True(PasswordTools.PasswordIntegrityCheck("Abcde1"));
            Assert.False(PasswordTools.PasswordIntegrityCheck("Abcd1"));   // too short
            Assert.False(PasswordTools.PasswordIntegrityCheck("abcde1"));  // no capital
            Assert.False(PasswordTools.PasswordIntegrityCheck("Abcdef"));  // no digit
        }

        [Fact]
        public void ExpiredPasswordMustBeChangedAtLogin()
        {
            // rules is only set inside the handler, so it stays null and the Contains check fails
            // if no dialog came up during login.
            string rules = null;
            // The first lambda logs in as "dave" and the second receives the form that pops up,
            // here the password dialog, which it answers with a valid new password.
            Seen = Dialogs.Handle(() =>
            {
                LoginView view = new LoginView();
                view.Show();
                view.txtUserID.Text = "dave";
                view.txtPassword.Text = "Secret1";
                view.txtWebServer.Text = Url;
                view.btn_Login.PerformClick();
            }, f =>
            {
                rules = f.Controls.Find("lblPasswordRules", true)[0].Text;
                Fill(f, "Secret1", "Changed9", "Changed9");
            });
            Assert.Contains("capital letter", rules);
            Assert.Equal(PasswordGenerator.GeneratePassword("DAVE", "Changed9"), Stored("DAVE").PASSWORD);
            Assert.False(PasswordTools.PasswordExpired);

            // Before checking PasswordExpired, the test reloads UserContext's user detail from the
            // store so that the forced expiry is seen.
            PasswordTools.ForcePasswordExpire("DAVE");
            UserContext.getInstance().userDetail = RISDataStore.getInstance().getUserDetailByUserID("DAVE");
            Assert.True(PasswordTools.PasswordExpired);
        }
    }
}

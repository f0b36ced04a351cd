/*
 * Drives the login window as a user would, through LoginData's helpers, and checks the user
 * context, the data store and the dialogs each login shows. It covers a good login, a wrong
 * password, a server address without a scheme, a user with no group, switching users while forms
 * are open, and a login with no server data folder. Seen holds the texts of the boxes answered
 * during the last LogIn or LogInModal call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Login
{
    [Collection("RIS data folder")]
    public class LoginTests : LoginData
    {
        [Fact]
        public void RightPasswordLogsInWithLookupsAndPreferences()
        {
            // Group 3 is the group the logged-in user belongs to, so its name shows in the loaded
            // lookup.
            Store(Table(new Velneto.RISr2.Datastore.WebReference.UserGroup(), "USER_GROUP", "USER_GROUP_KEY,NAME", 3m, "Radiologists"));
            LoginView view = LogIn("ann", "Secret1");

            // No box came up during the login.
            Assert.Empty(Seen);
            Assert.Equal(DialogResult.OK, view.DialogResult);
            UserContext uc = UserContext.getInstance();
            Assert.Equal(LoginState.Successful, uc.LoginState);
            Assert.Equal("ANN", uc.userDetail.APPLICATION_USER[0].USERID);
            Assert.Equal("Ann Lee", uc.FullName);
            Assert.Equal("ANN", UserPreferenceContainer.getInstance().mStoredDS.APPLICATION_USER[0].USERID);
            Assert.Equal("Radiologists", ((Velneto.RISr2.Datastore.WebReference.UserGroup)RISDataStore.getInstance().getLookupTable("UserGroup")).USER_GROUP[0].NAME);
            // the view's compression choice reaches the data store
            Assert.Equal(view.chkCompression.Checked, RISDataStore.getInstance().EnableDecompression);
        }

        [Fact]
        public void WrongPasswordAndMissingUserGroupShowTheirMessages()
        {
            LogIn("ann", "wrong");
            // The message shows the server's 401 for the wrong password.
            Assert.Contains("Please check your username and password.  (401)", Seen.Single());
            Assert.Equal(LoginState.Failed, UserContext.getInstance().LoginState);

            // A server address without http(s) stops the login at its message.
            LoginView noScheme = new LoginView();
            noScheme.Show();
            noScheme.txtUserID.Text = "ann";
            noScheme.txtPassword.Text = "Secret1";
            noScheme.txtWebServer.Text = "risserver:8080/RIS/WS/Service.asmx";
            // The login stops at this message.
            Assert.Contains("not been properly configured with a valid URL", Dialogs.Answer(() => noScheme.btn_Login.PerformClick()).Single());
            Assert.Equal(LoginState.Failed, UserContext.getInstance().LoginState);

            LoginView view = LogIn("bob", "Secret1");
            Assert.Contains("There is no User Group defined for your Login ID", Seen.Single());
            // A user without a group leaves the window with Retry, not OK.
            Assert.Equal(DialogResult.Retry, view.DialogResult);
            Assert.Equal(LoginState.Failed, UserContext.getInstance().LoginState);
        }

        [Fact]
        public void SwitchingUserAsksFirstAndClosesOpenForms()
        {
            LogIn("ann", "Secret1");
            FormCS open = new FormCS();
            open.Show();

            // Cancelling the confirmation aborts the switch: the first user stays, and the open
            // form survives.
            LogInModal("carol", "Secret1", "btnCancel");
            Assert.Contains("The following user will be logged out: Ann Lee.", Seen.Single());
            Assert.Equal(LoginState.Aborted, UserContext.getInstance().LoginState);
            Assert.False(open.IsDisposed);

            // Confirming closes the forms the first user had open.
            LogInModal("carol", "Secret1", "btnOk");
            Assert.Contains("Ann Lee", Seen[0]);
            Assert.True(open.IsDisposed);
            Assert.Equal("CAROL", UserContext.getInstance().userDetail.APPLICATION_USER[0].USERID);

            // A switch that fails after the server took the new user (no user group) keeps the
            // signed-in user's credentials.
            System.Net.ICredentials carols = RISDataStore.getInstance().Credentials;
            LogInModal("bob", "Secret1", "btnOk");
            Assert.Contains("There is no User Group defined for your Login ID", Seen.Last());
            // The failed switch to a user without a group keeps the same credentials object.
            Assert.Same(carols, RISDataStore.getInstance().Credentials);
        }

        [Fact]
        public void WithoutAServerTheWindowOpensAndTheLoginReportsTheServer()
        {
            // Without a data folder, the login reports the web server as not responding and shows
            // a 404.
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", null);
            try
            {
                LoginView view = LogInModal("ann", "Secret1");
                // The window still opened with its controls in place.
                Assert.Equal("User ID:", view.Controls[0].Text);
                Assert.Contains("The web server you selected is not responding.", Seen.Single());
                Assert.Contains("(404 Not found)", Seen.Single());
            }
            finally { Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", Folder); }
        }
    }
}

// Stands in for the sign-in server's client (AuthServer.Proxy, the AuthenticationServer web API): a plain
// stand-in that lets the login run. It accepts every sign-in that names a user; the password itself is
// checked afterwards by the RIS server's logon (the ServiceWse replacement).
using System.Threading.Tasks;

namespace AuthServer.Proxy
{
    public class LoginStatus
    {
        public LoginStatus(bool loginSuccessful, int errorCode, string errorDescription)
        {
            LoginSuccessful = loginSuccessful;
            ErrorCode = errorCode;
            ErrorDescription = errorDescription;
        }

        public bool LoginSuccessful { get; }
        public int ErrorCode { get; }
        public string ErrorDescription { get; }
    }

    public class AuthServerProxy
    {
        public static AuthServerProxy Instance { get; } = new AuthServerProxy();

        public string BaseUrl { get; private set; }

        public void Configure(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        public Task<LoginStatus> doLogin(string user, string password, string domain)
        {
            return Task.FromResult(string.IsNullOrWhiteSpace(user)
                ? new LoginStatus(false, 400, "Login failed (400): no user given.")
                : new LoginStatus(true, 0, ""));
        }
    }
}

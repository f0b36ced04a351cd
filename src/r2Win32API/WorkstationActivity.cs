using System.Security.Principal;

namespace r2Win32API
{
    /// <summary>Facts about the workstation's current Windows session.</summary>
    public static class WorkstationActivity
    {
        /// <summary>True when the user running the client belongs to the local Administrators group.</summary>
        public static bool isCurrentUserAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}

/*
 * Types for an extended message box: button values, icon codes, string results and a timeout
 * policy. Button values 1 to 32 are distinct bits, while Ok is zero, the enum's default value.
 * Results are string constants rather than an enum, and they add Timeout as an outcome.
 */
namespace Utils.MessageBoxExLib
{
    public enum MessageBoxExButtons
    {
        Ok = 0,
        Cancel = 1,
        Yes = 2,
        No = 4,
        Abort = 8,
        Retry = 16,
        Ignore = 32
    }

    /// <summary>
    /// The same values as System.Windows.Forms.MessageBoxIcon, so a MessageBoxIcon cast to this
    /// type names the same icon.
    /// </summary>
    public enum MessageBoxExIcon
    {
        None = 0,
        Asterisk = 64,
        /// <summary>
        /// Several names share a value (16, 48 and 64), so turning a value back into a name gives
        /// only one of its aliases.
        /// </summary>
        Error = 16,
        Exclamation = 48,
        Hand = 16,
        Information = 64,
        Question = 32,
        Stop = 16,
        Warning = 48
    }

    public struct MessageBoxExResult
    {
        public const string Ok = "Ok";
        public const string Cancel = "Cancel";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Abort = "Abort";
        public const string Retry = "Retry";
        public const string Ignore = "Ignore";
        public const string Timeout = "Timeout";
    }

    /// <summary>
    /// Default is zero, so an unset TimeoutResult reads as Default.
    /// </summary>
    public enum TimeoutResult
    {
        Default = 0,
        Cancel = 1,
        Timeout = 2
    }
}

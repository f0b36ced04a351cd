namespace Velneto.RISr2.Lib.ReminderFramework
{
    /// <summary>
    /// The reminder framework's names: its loggers, the fields of a reminder message and the ways a
    /// message is delivered (each delivery method is an element of the message-data XML).
    /// </summary>
    public static class ReminderEnums
    {
        public enum ReminderLoggers { RisCommon }

        public enum ReminderMessageFields { MessageText, TitleText }

        public enum ReminderDeliveryMethod { Email, Voice }
    }

    public static class ReminderEnumsExtensions
    {
        /// <summary>The name a logger is known by in the log configuration.</summary>
        public static string DisplayName(this ReminderEnums.ReminderLoggers logger)
        {
            return logger.ToString();
        }
    }
}

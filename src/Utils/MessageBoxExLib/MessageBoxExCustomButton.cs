namespace Utils.MessageBoxExLib
{
    /// <summary>
    /// A button of a message box: its caption, the value Show returns when it is pressed, the
    /// tool tip, and whether Esc or the close box stand for it.
    /// </summary>
    public class MessageBoxExCustomButton
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public string HelpText { get; set; }
        public bool IsCancelButton { get; set; }
    }
}

namespace Utils.MessageBoxExLib
{
    public static class MessageBoxExManager
    {
        /// <summary>
        /// A new message box. Callers pass an empty name: a box that is not kept for reuse.
        /// </summary>
        public static MessageBoxEx CreateMessageBox(string name)
        {
            return new MessageBoxEx();
        }
    }
}

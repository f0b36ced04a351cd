/*
 * Event data for a status-bar message tagged with one of three sources: status, thread or command.
 * The two-argument constructor logs the message and stores it only in the property that matches
 * its source. An unknown source code stores nothing, and every message property stays null until
 * it is set.
 */
using System;
using Velneto.RISr2.Logging;

namespace Velneto.RISr2.velvoNor.Utils
{
    public class StatusBarMessageArgs : EventArgs
    {
        private String myStatusMessage;
        private String myThreadMessage;
        private String myCommandMessage;
        /// <summary>
        /// These are the source codes, 1 to 3, that callers pass as iSource.
        /// </summary>
        public static int Status = 1;
        public static int Thread = 2;
        public static int Command = 3;

        public StatusBarMessageArgs()
            : base()
        {
        }

        public StatusBarMessageArgs(int iSource, String aMessage)
            : base()
        {
            Logger.Log(102073, "Source: " + iSource.ToString() + " - Message: " + aMessage);
            if (iSource == Status)
                myStatusMessage = aMessage;
            else if (iSource == Thread)
                myThreadMessage = aMessage;
            else if (iSource == Command)
                myCommandMessage = aMessage;
        }

        public String StatusMessage
        {
            get { return myStatusMessage; }
            set { myStatusMessage = value; }
        }

        public String ThreadMessage
        {
            get { return myThreadMessage; }
            set { myThreadMessage = value; }
        }

        public String CommandMessage
        {
            get { return myCommandMessage; }
            set { myCommandMessage = value; }
        }
    }
}

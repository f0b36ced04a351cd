using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// Application-wide events by name (the shell subscribes to EventFired and acts on the names
    /// it knows), and the shell form that background work marshals onto.
    /// </summary>
    public class GlobalEventHandler
    {
        public delegate void GlobalEventFiredHandler(string eventName);

        private static readonly GlobalEventHandler mInstance = new GlobalEventHandler();

        public event GlobalEventFiredHandler EventFired;

        public static GlobalEventHandler getInstance()
        {
            return mInstance;
        }

        public void FireEvent(string eventName)
        {
            GlobalEventFiredHandler handler = EventFired;
            if (handler != null)
                handler(eventName);
        }

        /// <summary>
        /// The open shell form ("RISShellView"), else the first open form, else null.
        /// </summary>
        public static Control GetGUIShell()
        {
            Form first = null;
            foreach (Form f in Application.OpenForms)
            {
                if (f.Name == "RISShellView")
                    return f;
                if (first == null)
                    first = f;
            }
            return first;
        }
    }
}

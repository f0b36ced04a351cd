/*
 * Carries two strings, an exit status and a patient's full name, as event data; the constructor
 * sets both, and the properties let either be read or replaced later.
 */
namespace Velneto.RISr2.velvoNor.Controls
{
    public class EventFilmManagementArgs : System.EventArgs
    {
        private string mExitStatus;
        private string mPatientFullName;

        public string myExitStatus
        {
            get { return this.mExitStatus; }
            set { this.mExitStatus = value; }
        }

        public string myPatientFullName
        {
            get { return this.mPatientFullName; }
            set { this.mPatientFullName = value; }
        }

        public EventFilmManagementArgs(string aExitStatus, string aPatientFullName)
        {
            myExitStatus = aExitStatus;
            myPatientFullName = aPatientFullName;
        }
    }
}

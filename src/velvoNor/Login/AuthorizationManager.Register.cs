using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Login
{
    public static partial class AuthorizationManager
    {
        /// <summary>
        /// Applies the current user's rights to the form and its controls, by each one's authorization name
        /// (CmHelper): a Hidden form is refused; Hidden controls are hidden, Disabled ones disabled, and
        /// DisabledWithPasswordChars ones disabled with their text masked. The states are kept while the form lives.
        /// Each control is handed to GCTracker, which reports it if it outlives its disposal.
        /// </summary>
        public static void Register(Form form)
        {
            CmHelper.SavePrevState(form);
            Apply(form);
        }

        private static void Apply(Control control)
        {
            GCTracker.MemMon(control);
            string item = CmHelper.GetAuthItemString(control);
            if (item.Length > 0)
            {
                switch (GetAuthLevelCurrentUser(item))
                {
                    case AuthLevelEnum.Hidden:
                        CmHelper.Visible(control, false, true);
                        return;
                    case AuthLevelEnum.Disabled:
                        CmHelper.Enable(control, false, true);
                        break;
                    case AuthLevelEnum.DisabledWithPasswordChars:
                        CmHelper.Enable(control, false, true);
                        if (control is TextBox)
                            ((TextBox)control).PasswordChar = '*';
                        break;
                }
            }
            foreach (Control child in control.Controls)
                Apply(child);
        }

        /// <summary>Forgets the remembered authorization state of a collected object.</summary>
        public static void ClearOutMemoryForObject(object obj)
        {
            CmHelper.RemoveFromPrevAccessibleDescHash(obj);
        }
    }
}

/*
 * Finds a help context for a Windows Forms control and opens the matching help topic.
 * getHelpForActiveControl loads the AUTH_ITEM lookup table into the static AuthItems field. It
 * then walks from the given control up through its parents, looking up each AccessibleName until a
 * CONTEXT_ID is found. showContextSensitiveHelp opens the topic for that id against the matched
 * control's window handle and shows a warning if that fails. getContextIdByAccessibleName reads
 * the static table, so the table must be loaded first, and showContextSensitiveHelp disposes it at
 * the end.
 */
using System;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.r2Lib.util;
using RoboHelpAPI;
using System.Data;
using Velneto.RISr2.UI.Utils;

namespace Velneto.RISr2.velvoNor.ContextSensitiveHelp
{
    public class ContextHelp
    {

        private Control mControl;
        /// <summary>
        /// Static, so all instances share it; it is set in getHelpForActiveControl and disposed by
        /// Dispose.
        /// </summary>
        private static AuthItem AuthItems = null;

        public ContextHelp()
        {

        }

        public void Dispose()
        {
            // Skips disposal when no lookup has run yet.
            if (null != AuthItems)
                AuthItems.Dispose();
        }

        public void getHelpForActiveControl(Control aControl)
        {
            AuthItems = new AuthItem();
            // The new instance only supplies DataSetName, and the field is then replaced by the
            // lookup table from the data store.
            AuthItems = (AuthItem)RISDataStore.getInstance().getLookupTable(AuthItems.DataSetName);
            mControl = aControl;            
            // aControl must not be null here, since its AccessibleName is read directly.
            String contextID = getContextIdByAccessibleName(mControl.AccessibleName);

            // Search for the Accessible Name in the control_item table
            // Keep going up the parent hierarchy if Accessible Name is blank

            while (contextID == null)
            {
                // For example, an unnamed text box inside a panel listed in the table uses the
                // panel's id, and the panel becomes the help window's parent.
                mControl = mControl.Parent;
                if (mControl == null)
                {
                    // Reaching the top with no match leaves both contextID and mControl null.
                    break;
                }
                contextID = getContextIdByAccessibleName(mControl.AccessibleName);
            }
            if (contextID != null)
            {
                // The id was turned into a string by the lookup and is converted back to an int
                // here.
                showContextSensitiveHelp(Convert.ToInt32(contextID), mControl);
            }
            else
            {
                // Only writes a debug line, so the user sees nothing when no id is found.
                if ((aControl != null) && (aControl.AccessibleName != null))
                {
                    r2Lib.util.VSDebug.WriteLine("No associated help context id for: " + aControl.Name + " with Accessible name: " + aControl.AccessibleName + " in control_item table.");
                }
                else if (aControl != null)
                {
                    r2Lib.util.VSDebug.WriteLine("Attempting help for: " + aControl.Name);
                }

            }

        }


        public void showContextSensitiveHelp(int iContextID, Control hParent)
        {
            CRoboHelpAPI helpApi = new CRoboHelpAPI();
            String sHelpPath = GUIConfiguration.getInstance().HelpFilesLocation;
            String defaultHelpTopic = "C:\\docs\\RIS\\v11\\WebHelp\\index.htm";
            String sErrMessage = GUIIntercept.ApplyTranslation("Cannot find help files at: {0}");
            
            helpApi.RH_AssociateOfflineHelp(sHelpPath, defaultHelpTopic);

            // With no parent control nothing is shown, but Dispose still runs.
            if (hParent != null)
            {
                //Display window help                   
                if (iContextID == 1106)
                {
                    // Id 1106 is shown as POPUP_TYPE, and every other id is shown as HELP_CONTEXT.
                    if (!helpApi.RH_ShowHelp((Int32)hParent.Handle, sHelpPath, (uint)CRoboHelpAPI.ShowTypes.POPUP_TYPE, iContextID))
                    {
                        // On failure, the translated message set above is replaced by fixed text
                        // whose {0} is filled with the portal address.
                        sErrMessage = "The folder is empty.\n" +
"Install Help Files: download the Web Help files from the Service Portal located at Information Systems > Vue RIS > Version 11.0 > User Documentation\n" +
"({0})";
                        Uri hURI = new Uri("https://serviceportal.example/content.aspx?id=446356");
                        sHelpPath = hURI.ToString();
                        MessageBoxCS.Show(String.Format(sErrMessage, sHelpPath), "Vue RIS Help", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    if (!helpApi.RH_ShowHelp((Int32)hParent.Handle, sHelpPath, (uint)CRoboHelpAPI.ShowTypes.HELP_CONTEXT, iContextID))
                    {
                        sErrMessage = "The folder is empty.\n" +
"Install Help Files: download the Web Help files from the Service Portal located at Information Systems > Vue RIS > Version 11.0 > User Documentation\n" +
"({0})";
                        Uri hURI = new Uri("https://serviceportal.example/content.aspx?id=446356");
                        sHelpPath = hURI.ToString();

                        MessageBoxCS.Show(String.Format(sErrMessage, sHelpPath), "Vue RIS Help", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            // Disposes the shared table, which the next getHelpForActiveControl call loads again.
            this.Dispose();
        }

        public String getContextIdByAccessibleName(String aAccessibleName)
        {
            String contextID = null;
            if (aAccessibleName != null)
            {
                // Filters with NAME = 'value' after passing the name through UtilsLib.EscapeChars,
                // and only the first matching row is used.
                AuthItem.AUTH_ITEMRow[] rows = (AuthItem.AUTH_ITEMRow[])AuthItems.AUTH_ITEM.Select(AuthItems.AUTH_ITEM.NAMEColumn.ColumnName + " = '" + UtilsLib.EscapeChars(aAccessibleName.ToString()) + "'");
                if (null != rows && 0 != rows.Length)
                {
                    // A row with a null CONTEXT_ID gives null, so the caller moves on to the
                    // parent.
                    if (!rows[0].IsCONTEXT_IDNull())
                    {
                        contextID = rows[0].CONTEXT_ID.ToString();
                    }
                }
                return contextID;
            }
            return null;
        }

    }
}

/*
 * Helpers for reminder messages: trimming a recipients DataTable to an organisation subtree,
 * filling {COLUMN} placeholders in message and title text from a recipient row, and moving
 * per-delivery-method message fields to and from XML. FilterRecipientsByOrganizationStructure
 * checks its inputs and calls filterRecipients, which gets the subtree's keys from
 * OrganizationStructureHelper and removes rows outside it in place.
 * BuildXMLMsgDataByDeliveryMethod writes one fragment per delivery method without an XML
 * declaration, and getXMLMessageDataByDeliveyMethod wraps its input in a root element, so several
 * fragments joined together can be read back. getMessageDataByXML runs that reader once for each
 * delivery method.
 */
using Velneto.RISr2.Lib.LogWriter;
using Velneto.RISr2.Lib.ReminderFramework;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.Datastore.WebReference.Reminder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using log4net;

namespace Velneto.RISr2.velvoNor.ReminderFrameWork
{
    public static class ReminderHelper
    {
        /// <summary>
        /// Public and shared by every method here; debug lines are guarded by IsDebugEnabled so
        /// their formatted strings are built only when debug logging is on.
        /// </summary>
        public static ILog Logger = LogManager.GetCachedLogger(ReminderEnums.ReminderLoggers.RisCommon.DisplayName());

        /// <summary>
        /// Returns true when no filter was given or the table was filtered, and false only when a
        /// filter was given but the table lacks ORG_STRUCTURE_KEY; the table passed in is changed,
        /// not copied.
        /// </summary>
        public static bool FilterRecipientsByOrganizationStructure(DataTable dtRecipients, decimal? orgfilter)
        {
            if (ReminderHelper.Logger.IsDebugEnabled) ReminderHelper.Logger.Debug("FilterRecipientsByOrganizationStructure start");

            if (!orgfilter.HasValue)
            {
                if (Logger.IsDebugEnabled) Logger.Debug("FilterRecipientsByOrganizationStructure - Org structure filter is not inserted.");
                return true;
            }

            if (dtRecipients.Columns.Contains("ORG_STRUCTURE_KEY"))
                filterRecipients(dtRecipients, orgfilter.Value);
            else
            {
                Logger.Error("FilterRecipientsByOrganizationStructure - Required to filter by org structure but the view does not contain this column.");
                return false;
            }
            if (Logger.IsDebugEnabled) Logger.Debug("FilterRecipientsByOrganizationStructure end");
            return true;
        }
        /// <summary>
        /// Edits resultPopulatedFields in place, replacing this column's placeholder in the
        /// MessageText and TitleText entries. Example: MessageText "Room {ROOM}" with ROOM = B12
        /// becomes "Room B12"; a null ROOM gives "Room *Missing Data*" with the translated text,
        /// plus an error log.
        /// </summary>
        public static void PopulateFieldContentAndTitleForRecipient(DataRow dtRecipient, DataColumn colField, Dictionary<string, string> resultPopulatedFields)
        {
            if (Logger.IsDebugEnabled) Logger.Debug("PopulateFieldContentAndTitleForRecipient start");

            // Builds "{" + column name + "}"; String.Replace below swaps every occurrence of it,
            // not just the first.
            string currMsgField = String.Format("{0}{1}{2}", "{", colField.ColumnName, "}");

            var missingData = GUIIntercept.ApplyTranslation("Missing Data");
            var missingDataString = String.Format("*{0}*", missingData);

            if (resultPopulatedFields.ContainsKey(ReminderEnums.ReminderMessageFields.MessageText.ToString()) && resultPopulatedFields[ReminderEnums.ReminderMessageFields.MessageText.ToString()].Contains(currMsgField))
            {
                if (!dtRecipient.IsNull(colField) && dtRecipient[colField] != DBNull.Value)
                    resultPopulatedFields[ReminderEnums.ReminderMessageFields.MessageText.ToString()] = resultPopulatedFields[ReminderEnums.ReminderMessageFields.MessageText.ToString()].Replace(currMsgField, dtRecipient[colField].ToString());
                else
                {
                    string sKey = String.Empty;
                    // For a missing value the row's table must have a PERSON_KEY column, since
                    // IsNull by name throws when the column does not exist; a null PERSON_KEY just
                    // logs an empty key.
                    if (!dtRecipient.IsNull("PERSON_KEY") && dtRecipient["PERSON_KEY"] != DBNull.Value)
                        sKey = dtRecipient["PERSON_KEY"].ToString();

                    resultPopulatedFields[ReminderEnums.ReminderMessageFields.MessageText.ToString()] = resultPopulatedFields[ReminderEnums.ReminderMessageFields.MessageText.ToString()].Replace(currMsgField, missingDataString);

                    Logger.Error(String.Format("PopulateFieldContentAndTitleForRecipient- Can't find value to field {0} of recipient key {1}", currMsgField, sKey));
                }
            }

            // Same substitution for TitleText; an entry absent from the dictionary is skipped, and
            // a missing value used in both entries is logged twice.
            if (resultPopulatedFields.ContainsKey(ReminderEnums.ReminderMessageFields.TitleText.ToString()) && resultPopulatedFields[ReminderEnums.ReminderMessageFields.TitleText.ToString()].Contains(currMsgField))
            {
                if (!dtRecipient.IsNull(colField) && dtRecipient[colField] != DBNull.Value)
                    resultPopulatedFields[ReminderEnums.ReminderMessageFields.TitleText.ToString()] = resultPopulatedFields[ReminderEnums.ReminderMessageFields.TitleText.ToString()].Replace(currMsgField, dtRecipient[colField].ToString());
                else
                {
                    string sKey = String.Empty;
                    if (!dtRecipient.IsNull("PERSON_KEY") && dtRecipient["PERSON_KEY"] != DBNull.Value)
                        sKey = dtRecipient["PERSON_KEY"].ToString();

                    resultPopulatedFields[ReminderEnums.ReminderMessageFields.TitleText.ToString()] = resultPopulatedFields[ReminderEnums.ReminderMessageFields.TitleText.ToString()].Replace(currMsgField, missingDataString);

                    Logger.Error(String.Format("PopulateFieldContentAndTitleForRecipient- Can't find value to field {0} of recipient key {1}", currMsgField, sKey));
                }
            }

            if (Logger.IsDebugEnabled) Logger.Debug("PopulateFieldContentAndTitleForRecipient end");
        }
        /// <summary>
        /// Removes, in place, every row whose ORG_STRUCTURE_KEY text is not among the subtree's
        /// keys under orgFilter; rows with a null key are kept and only logged.
        /// </summary>
        static void filterRecipients(DataTable dtRecipients, decimal orgFilter)
        {
            if (Logger.IsDebugEnabled) Logger.Debug("filterRecipients start");

            // retrieve all the org structures keys.
            string orgHeirarchy = OrganizationStructureHelper.GetOrgHeirarchyFromParent(orgFilter);

            // The hierarchy string is joined with ", ": "10, 11, 12" gives "10", "11" and "12",
            // and the row value's ToString must equal one of them exactly.
            List<string> lstOrgKeys = orgHeirarchy.Split(',').Select(k => k.Trim()).ToList();

            // Rows are copied to an array first because removing from dtRecipients.Rows while
            // enumerating that same collection would break the enumeration.
            DataRow[] rowsArr = new DataRow[dtRecipients.Rows.Count];
            dtRecipients.Rows.CopyTo(rowsArr,0);

            // filter recipients by org structure.
            foreach (DataRow row in rowsArr)
            {
                bool isOutOfScope = true;

                // add from view results:
                if (dtRecipients.Columns.Contains("ORG_STRUCTURE_KEY"))
                {
                    // validate the org structure of the employee is in the selected org.
                    if (row["ORG_STRUCTURE_KEY"] != null && row["ORG_STRUCTURE_KEY"] != DBNull.Value)
                    {
                        isOutOfScope = IsNotExistInList(lstOrgKeys, row["ORG_STRUCTURE_KEY"].ToString());
                        if (isOutOfScope)
                        {
                            string sKey = String.Empty;
                            if (!row.IsNull("PERSON_KEY") && row["PERSON_KEY"] != DBNull.Value)
                                sKey = row["PERSON_KEY"].ToString();

                            // Rows.Remove takes the row out of the table at once rather than
                            // marking it Deleted, so later reads of the table no longer see it.
                            dtRecipients.Rows.Remove(row);
                            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("filterRecipients- recipient {0} org structure does not contain in the requested org structure sub tree.", sKey));
                        }

                    }
                    else
                    {
                        string sKey = String.Empty;
                        if (!row.IsNull("PERSON_KEY") && row["PERSON_KEY"] != DBNull.Value)
                            sKey = row["PERSON_KEY"].ToString();

                        if (Logger.IsDebugEnabled) Logger.Debug(String.Format("filterRecipients- recipient {0} org structure is null.", sKey));
                    }
                }
            }
            if (Logger.IsDebugEnabled) Logger.Debug("filterRecipients end");
        }

        public static bool IsDataSetContanisTable(DataSet ds, string tableName)
        {
            if (!ds.Tables.Contains(tableName))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Only an ACTIVE value of exactly "N" marks a reminder inactive; "n", "Y", empty or any
        /// other value counts as active.
        /// </summary>
        public static bool IsReminderActive(REMINDERRow reminderRow)
        {
            if (reminderRow.ACTIVE.Equals("N"))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Exact, case-sensitive match, as List&lt;string&gt;.Contains does for strings.
        /// </summary>
        private static bool IsNotExistInList(List<string> list, string item)
        {
            if (!list.Contains(item))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Keeps the first len characters: ("abcdef", 4) gives "abcd" and ("abc", 4) returns "abc"
        /// unchanged. str must not be null and len must not be negative, or Length or Substring
        /// throws.
        /// </summary>
        public static string GetStringByLengrh(string str, int len)
        {
            if (str.Length > len)
            {
                return str.Substring(0, len);
            }

            return str;

        }

        /// <summary>
        /// Writes one element named after the delivery method, holding one child per dictionary
        /// entry named by the key with the value as escaped text, e.g. MessageText "Hi" becomes
        /// &lt;MessageText&gt;Hi&lt;/MessageText&gt;. Keys must be valid XML names or
        /// WriteStartElement throws.
        /// </summary>
        public static string BuildXMLMsgDataByDeliveryMethod(ReminderEnums.ReminderDeliveryMethod enumDeliveryMethod, Dictionary<string, string> msgFieldDetails)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Indents with a tab character; with OmitXmlDeclaration the result is a bare fragment
            // that can be joined to others.
            settings.IndentChars = (char)9 + "";
            settings.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                writer.WriteStartElement(enumDeliveryMethod.ToString()); // <Messages> 

                foreach (var msgFieldDetail in msgFieldDetails)
                {
                    writer.WriteStartElement(msgFieldDetail.Key); // <message>
                    writer.WriteString(msgFieldDetail.Value); // Text of MessageField ...
                    writer.WriteEndElement(); // </message>
                }

                writer.WriteEndElement(); // </Messages>
                writer.Close();
            }
            return sb.ToString();
        }
        /// <summary>
        /// Includes a delivery method only when its element is found with at least one recognised
        /// field, so methods without data are absent rather than mapped to empty dictionaries. The
        /// whole XML string is parsed again for every enum value.
        /// </summary>
        public static Dictionary<ReminderEnums.ReminderDeliveryMethod, Dictionary<ReminderEnums.ReminderMessageFields, string>> getMessageDataByXML(string messageDataXml)
        {
            // Methods (email, voice etc..) -> (MessageText, Text)
            Dictionary<ReminderEnums.ReminderDeliveryMethod, Dictionary<ReminderEnums.ReminderMessageFields, string>> dicMsgFieldDataByDelMethod = new Dictionary<ReminderEnums.ReminderDeliveryMethod, Dictionary<ReminderEnums.ReminderMessageFields, string>>();

            foreach (ReminderEnums.ReminderDeliveryMethod enumDeliveryMethod in Enum.GetValues(typeof(ReminderEnums.ReminderDeliveryMethod)))
            {
                var dicMessageDataXML =  getXMLMessageDataByDeliveyMethod(enumDeliveryMethod, messageDataXml);

                if(dicMessageDataXML.Count > 0)
                {
                    dicMsgFieldDataByDelMethod[enumDeliveryMethod] = dicMessageDataXML;
                }
            }
            return dicMsgFieldDataByDelMethod;
        }

        public static Dictionary<ReminderEnums.ReminderMessageFields, string> getXMLMessageDataByDeliveyMethod(ReminderEnums.ReminderDeliveryMethod deliveryMethod, string messageDataXml)
        {
            // (MessageText, Text)
            Dictionary<ReminderEnums.ReminderMessageFields, string> dicMsgFieldData = new Dictionary<ReminderEnums.ReminderMessageFields, string>();


            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps the parser from fetching external DTDs or entities.
                doc.XmlResolver = null;
                // Wrapping in root lets input with several top-level method elements, as produced
                // by joining BuildXMLMsgDataByDeliveryMethod results, load as one document.
                doc.LoadXml("<root>" + messageDataXml + "</root>");

                // GetElementsByTagName matches at any depth and by case-sensitive name; only the
                // first match is read, so a repeated method element is ignored.
                XmlNodeList nodeList = doc.GetElementsByTagName(deliveryMethod.ToString());

                if (nodeList.Count > 0)
                {
                    XmlNode root = nodeList[0];

                    XmlNodeList messagesFields = root.ChildNodes;
                    foreach (XmlNode messageField in messagesFields)
                    {
                        // Whitespace, text nodes and unknown element names are skipped because
                        // only exact, case-sensitive names of ReminderMessageFields pass; a
                        // repeated field keeps its last text.
                        if(Enum.IsDefined(typeof(ReminderEnums.ReminderMessageFields), messageField.Name))
                        {
                            ReminderEnums.ReminderMessageFields enumMsgField = (ReminderEnums.ReminderMessageFields)Enum.Parse(typeof(ReminderEnums.ReminderMessageFields), messageField.Name);
                            dicMsgFieldData[enumMsgField] = messageField.InnerText;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Malformed XML is logged and yields an empty dictionary, which
                // getMessageDataByXML treats as no data for that method.
                Logger.Error("Exception when trying to parse the message data XML: " + ex.ToString());
            }

            return dicMsgFieldData;
        }
    }
}

using System;
using System.Collections;
using System.Globalization;
using log4net;
using Velneto.RISr2.Lib.LogWriter;

namespace Velneto.RISr2.velvoNor.Utils
{
    public class DateTimeUtil
    {


        /// <summary>
        /// Returns the culture's long time pattern without seconds, with an AM/PM marker added for
        /// 12-hour patterns; for example, "h:mm:ss" becomes "h:mm tt".
        /// </summary>
        public static string GetSystemTimeFormatString()
        {
            string strTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
       
            if (strTimeFormat.Contains("h") )
            {
                if (!strTimeFormat.Contains("t"))
                {
                    strTimeFormat += " tt";
                }
            }
            if (strTimeFormat.EndsWith("ss"))
            {
                // Removes "ss" together with the separator before it.
                strTimeFormat = strTimeFormat.Substring(0, strTimeFormat.Length - 3);
            }
            else if (strTimeFormat.Contains("ss"))
            {
                // Removes "ss" and the character before it, and keeps what follows, such as the
                // AM/PM part.
                strTimeFormat = strTimeFormat.Substring(0, strTimeFormat.IndexOf("ss") - 1) + strTimeFormat.Substring(strTimeFormat.IndexOf("ss") + 2);
            }
            else if(strTimeFormat.EndsWith("s"))
            {
                strTimeFormat = strTimeFormat.Substring(0, strTimeFormat.Length - 2);
            }
            else if (strTimeFormat.Contains("s"))
            {
                // Single "s" case: removes it and the character before it.
                strTimeFormat = strTimeFormat.Substring(0, strTimeFormat.IndexOf("s") - 1) + strTimeFormat.Substring(strTimeFormat.IndexOf("s") + 1);
            }

            return strTimeFormat;
        }

        /// <summary>
        /// Gets Date and Time Mask
        /// Note that this method will not be able to change the typical date and time mask on a per locale basis
        /// This is certified and required for XP 64 bit
        /// </summary>
        public static string DateTimeInputMaskFormat(string defaultMask)
        {
            try
            {
                // The upper-case check comes first; any 24-hour culture gets the localized
                // two-digit hour mask without AM/PM.
                if (CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("H"))
                {
                    return "{LOC}{date} hh:mm";
                }
                if (CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("h"))
                {
                    return "{LOC}{date} hh:mm tt";
                }
                // The default mask is used only when the culture pattern has no hour letter at
                // all.
                if (defaultMask == "")
                    return "{date} {time}";
                return defaultMask;

            }
            catch
            {
                return "{date} {time}";
            }
        }

        /// <summary>
        /// Gets Time Mask
        /// Note that this method will not be able to change the typical date and time mask on a per locale basis
        /// This is certified and required for XP 64 bit
        /// </summary>
        public static string TimeInputMaskFormat(string defaultMask)
        {
            try
            {
                if (CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("H"))
                {
                    return "{LOC}hh:mm";
                }
                if (CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("h"))
                {
                    return "{LOC}hh:mm tt";
                }
                if (defaultMask == "")
                    return "{time}";
                return defaultMask;
            }
            catch
            {
                return "{time}";
            }
        }

        public static string TimeMaskFormat(string defaultMask)
        {
            try
            {
                if (CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("H"))
                {
                    // Unlike the input masks above, this returns a .NET format string, with HH for
                    // 24-hour time.
                    return "HH:mm";
                }
                if (CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("h"))
                {
                    return "hh:mm tt";
                }
                if (defaultMask == "")
                    return CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                return defaultMask;
            }
            catch
            {
                return CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            }
        }

        /// <summary>
        /// Reformats a time string into the culture's hour and minute layout, dropping seconds; an
        /// empty input is treated as noon. For example, "14:30:00" in a 12-hour culture with ":"
        /// becomes "02:30 PM".
        /// </summary>
        public static string ConvertToLocalTime(string time)
        {
            if ((time.Length) <= 0)
                time = "12:00:00";

            //CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator Retrieves the string that separates the components of time, that is, the hour, minutes, and seconds.

            string TSeperator = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;

            //CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator()Retrieves the string designator for hours that are "ante meridiem" (before noon).

            //CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator()Retrieves the string designator for hours that are "post meridiem" (after noon).

            string AMString = CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator;
            string PMString = CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator;
            // For single-"t" patterns only the first letter of each designator is used, to match
            // how such cultures display it.
            if (!CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("tt") && CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains("t"))
            {
                if (AMString.Length > 0) AMString = AMString[0].ToString();
                if (PMString.Length > 0) PMString = PMString[0].ToString();
            }
            //declaring new empty datetimeString
            string localTimeFormatedString = "";

            //declaring new Arraylist
            ArrayList TimeElementsInList = new ArrayList();

            //creating new arraylist for separating the string and make a array for conversion.
            ArrayList TFormat = new ArrayList();

            //CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern Retrieves the culture-specific format to apply to Date and Time String properties that display long time strings.

            string s = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;


            // Only the first pattern element is inspected later, to decide between 24-hour and
            // 12-hour output.
            TFormat.AddRange(s.Split(TSeperator.ToCharArray()));

            //creating new arraylist for seperating the string and make a new array for conversion.
            ArrayList TimeArray = new ArrayList();

            //converts to "upper", to avoid s case sensitivity
            string st = time.ToUpper();

            TimeArray.AddRange(st.Split(TSeperator.ToCharArray()));

            //if the 24 hr format got selected
            if (TFormat[0].ToString().Contains("H"))
            {
                // AmString is checked before PmString. 12 AM is hour 0 and 12 PM stays 12.
                if (st.ToString().Contains(AMString.ToUpper()) && AMString != "")
                {
                    if (Convert.ToInt32(TimeArray[0]) >= 12)
                    {
                        TimeElementsInList.Add(Convert.ToString(Convert.ToInt32(TimeArray[0]) - 12));
                    }
                    else
                    {
                        TimeElementsInList.Add(TimeArray[0].ToString());
                    }
                }

                else if (st.ToString().Contains(PMString.ToUpper()) && PMString != "")
                {
                    if (Convert.ToInt32(TimeArray[0]) >= 12)
                    {
                        TimeElementsInList.Add(TimeArray[0].ToString());
                    }
                    else
                    {
                        TimeElementsInList.Add(Convert.ToString(Convert.ToInt32(TimeArray[0]) + 12));
                    }
                }
                else
                {
                    TimeElementsInList.Add(TimeArray[0].ToString());
                }
                // The minute part must have at least two characters, or Substring throws; anything
                // after them, such as a designator, is dropped.
                TimeElementsInList.Add(TimeArray[1].ToString().Substring(0, 2));

                localTimeFormatedString = TimeElementsInList[0].ToString() + TSeperator + TimeElementsInList[1].ToString();
            }

            else
            {
                string porAmString = "";

                if (st.ToString().Contains(AMString.ToUpper()) && AMString != "")
                {
                    porAmString = AMString;
                    if (Convert.ToInt32(TimeArray[0]) > 12)
                    {
                        TimeElementsInList.Add(Convert.ToString(Convert.ToInt32(TimeArray[0]) - 12));
                    }
                    else
                    {
                        TimeElementsInList.Add(TimeArray[0].ToString());
                    }
                }
                else if (st.ToString().Contains(PMString.ToUpper()) && PMString != "")
                {
                    porAmString = PMString;
                    if (Convert.ToInt32(TimeArray[0]) > 12)
                    {
                        TimeElementsInList.Add(Convert.ToString(Convert.ToInt32(TimeArray[0]) - 12));
                    }
                    else
                    {
                        TimeElementsInList.Add(TimeArray[0].ToString());
                    }
                }
                else
                {
                    // With no designator the hour is a 24-hour one: 13 becomes 01 PM, 12 is 12 PM and
                    // 0 is 12 AM.
                    if (Convert.ToInt32(TimeArray[0]) >= 12)
                    {
                        TimeElementsInList.Add(Convert.ToString(Convert.ToInt32(TimeArray[0]) > 12 ? Convert.ToInt32(TimeArray[0]) - 12 : 12));
                        porAmString = PMString;
                    }
                    else
                    {
                        TimeElementsInList.Add(Convert.ToInt32(TimeArray[0]) == 0 ? "12" : TimeArray[0].ToString());
                        porAmString = AMString;
                    }
                }

                if (TimeElementsInList[0].ToString().Length == 1)
                {
                    TimeElementsInList[0] = TimeElementsInList[0].ToString().PadLeft(2, '0');
                }
                TimeElementsInList.Add(TimeArray[1].ToString().Substring(0, 2));

                localTimeFormatedString = TimeElementsInList[0].ToString() + TSeperator + TimeElementsInList[1].ToString() + " " + porAmString;
            }
            return localTimeFormatedString;
        }

        /// <summary>
        /// This function returns the DateTime with DateOfWeek format from the configuration to the already locale-s.
        /// </summary>
        public static string AddDayOfWeekToDateFormat(DateTime dt)
        {
            if (DateTimeUtilLogger.IsDebugEnabled) DateTimeUtilLogger.Debug("AddDayOfWeekToDateFormat started");

                string dayOfWeekFormat = GUIConfiguration.getInstance().DayOfWeekFormatString;
                
                // If no day-of-week format is configured, the culture's long date is used
                // unchanged.
                if (dayOfWeekFormat.IsNullEmptyOrSpaces())
                {
                    if (DateTimeUtilLogger.IsDebugEnabled) DateTimeUtilLogger.Debug(string.Format("AddDayOfWeekToDateFormat Finished, Configuration 'DayOfWeekFormatString' is empty, return value: {0}", dt.ToLongDateString()));    
                    return dt.ToLongDateString();
                }
                else
                {
                    string setFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

                    string strDate = String.Empty;
                    // The weekday is prefixed only when the long date pattern lacks one, so it
                    // never appears twice.
                    if (setFormat.ToString().Contains("dddd") || setFormat.ToString().Contains("ddd"))
                    {
                        strDate = dt.ToString(setFormat.ToString());
                    }
                    else
                    {
                        strDate = dt.ToString(dayOfWeekFormat + ", " + setFormat.ToString());
                    }

                    if (DateTimeUtilLogger.IsDebugEnabled) DateTimeUtilLogger.Debug(string.Format("AddDayOfWeekToDateFormat Finished, return value: {0}", strDate));
                    return strDate;
                }
        }

        #region Logger
        /// <summary>
        /// Static reference to logger object. Record messages only if>=logging level
        /// </summary>
        public static readonly ILog DateTimeUtilLogger = Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("velvoNor.Utils.DateTimeUtil"); 
        #endregion


 
    }
}

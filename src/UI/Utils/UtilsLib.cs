using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data;
using System.Text;
using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.Lib.Worklist;
using System.Text.RegularExpressions;
using System.Drawing;
using Infragistics.Win;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.UI.Utils
{
	/// <summary>
	/// Summary description for UtilsLib.
	/// </summary>
	public class UtilsLib
	{
		#region Static Methods
		public static void copyDirectory(string Src, string Dst)
		{

			// Dst must be non-empty. A trailing separator is ensured so file names can be appended
			// directly.
			if(Dst[Dst.Length-1] != System.IO.Path.DirectorySeparatorChar)
				Dst+=System.IO.Path.DirectorySeparatorChar;

			if(!System.IO.Directory.Exists(Dst))

				System.IO.Directory.CreateDirectory(Dst);

			String[] Files;

			Files = System.IO.Directory.GetFileSystemEntries(Src);

			foreach(string Element in Files)

			{

				if(System.IO.Directory.Exists(Element))

					copyDirectory(Element, Dst+System.IO.Path.GetFileName(Element));

				else

					System.IO.File.Copy(Element, Dst+System.IO.Path.GetFileName(Element), true);}}



		/// <summary>
		/// This method will make a string all like and little bit more human readable.
		/// </summary>
		/// <param name="p">string to modifiy</param>
		/// <returns>string</returns>
		public static string ChangeCase(string p, bool localize)
		{
			// Underscores become spaces, then each word is lowercased with its first letter
			// capitalised, for example "START_DATETIME" gives " Start Datetime". Every word,
			// including the first, is preceded by one space, and runs of spaces collapse.
			p = p.Replace('_', ' ');
			StringBuilder sb = new StringBuilder(p.Length);
			char last = ' ';
			string temp = p.ToLower();
			for (int i=0; i<temp.Length; i++)
			{
				char toAdd = temp[i];
				if (toAdd != ' ')
				{
					if (last == ' ')
					{
						//add a space then the upper of the letter
						sb.Append(' ');
						sb.Append(char.ToUpper(toAdd));
					}
					else
					{
						sb.Append(toAdd);
					}
				}
				last = toAdd;
			}
			if (localize)
			{
				string temp2 = sb.ToString();
				sb.Length = 0;
				sb.Append(GUIIntercept.ApplyTranslation(temp2));
			}
			return sb.ToString();
		}



		/// <summary>
		/// This method checks if a specified IP address is valid or not.
		/// </summary>
		/// <param name="ip">The IP address to check.</param>
		/// <returns>True if it is valid, false otherwise.</returns>
		public static bool IsIpAddressValid( string ip )
		{
			// Each octet pattern only admits 0-255 and rejects leading signs, so the range loop
			// below cannot fail once the match succeeds.
			const string pat = @"^(?<First>2[0-4]\d|25[0-5]|[01]?\d\d?)\." +
				@"(?<Second>2[0-4]\d|25[0-5]|[01]?\d\d?)\." +
				@"(?<Third>2[0-4]\d|25[0-5]|[01]?\d\d?)\." +
				@"(?<Fourth>2[0-4]\d|25[0-5]|[01]?\d\d?)$";
			Regex r = new Regex( pat );
			Match m = r.Match( ip );
			if ( !m.Success )
				return false;
			//Make sure teh numbers are in range 0-255
			for( int i = 1; i < m.Groups.Count; i++ )
			{
				Group octet = m.Groups[i];
				int octetValue = int.Parse(octet.ToString());
				if ( (octetValue < 0) || (octetValue > 255) )
					return false;
			}

			return true;
		}

		public static string EscapeChars(string str)
		{			
			// Escape apostrophes.			
			str = str.Replace("'", "''");
			return str;		
		}

		/// <summary>
		/// This method will make the grid header captions a little more human readable.
		/// </summary>
		/// <param name="aGrid">reference to an ultra grid to modify</param>		
		public static void ModifyGridHeaders(ref UltraGrid aGrid)
		{
			// Following code modifies the grid columns to format user id more readable.
			foreach (UltraGridBand aBand in aGrid.DisplayLayout.Bands)
			{				
				ModifyBandHeaders(aBand);
			}

		}

		/// <summary>
		/// Columns whose key contains "_KEY" are hidden, and every header caption is replaced by
		/// the translation of the column key.
		/// </summary>
		private static void ModifyBandHeaders(UltraGridBand aBand)
		{
			for (int x = 0; x < aBand.Columns.Count; x++)
			{
				if (aBand.Columns[x].Key.Contains("_KEY"))
					aBand.Columns[x].Hidden = true;
				string keyValue = aBand.Columns[x].Key;
				// This literal matches the leading-space output of ChangeCase for a START_DATETIME
				// key.
				if (keyValue == " Start Datetime")
				{
					keyValue = "Start time";
				}
				aBand.Columns[x].Header.Caption = GUIIntercept.ApplyTranslation(keyValue);

				if (aBand.Columns[x].DataType == typeof(System.DateTime))
				{
					if (aBand.Columns[x].Key == Datastore.DSDetails.SPSDetail.SPS.START_DATETIMEColumn.ColumnName)
					{
						// The SPS start column shows time only ("t"), and the order request column
						// shows full date and time ("G").
						aBand.Columns[x].Format = "t";
					}
					else if (aBand.Columns[x].Key == Datastore.DSDetails.OrderDetail.ORDERS.REQUEST_DATETIMEColumn.ColumnName)
					{
						aBand.Columns[x].Format = "G";
					}
				}
			}
		}

		/// <summary>
		/// This method will make the grid header captions a little more human readable.
		/// </summary>
		/// <param name="aGrid">reference to an ultra grid to modify</param>
		/// <param name="abAllBands">True to apply this formatting to all bands</param>
		public static void ModifyGridHeaders(ref UltraGrid aGrid, bool abAllBands)
		{
			if (!abAllBands)
			{
				ModifyGridHeaders(ref aGrid);
			}
			else
			{
				// Following code modifies the grid columns to format user id more readable.
				// Some strings I wasn't able to put in the translation xml b/c the compare is case-sensitive.
				for (int i=0; i < aGrid.DisplayLayout.Bands.Count; i++)
				{
					for (int j=0;j < aGrid.DisplayLayout.Bands[i].Columns.Count; j++)
					{
						if (aGrid.DisplayLayout.Bands[i].Columns[j].Key.Contains("_KEY"))
							aGrid.DisplayLayout.Bands[i].Columns[j].Hidden = true;
						// Unlike the single-band path, this translates the current caption rather
						// than the key, so running it twice translates an already translated
						// caption.
						string keyValue = (aGrid.DisplayLayout.Bands[i].Columns[j].Header.Caption).ToString();
						if (keyValue == " Start Datetime")
						{
							keyValue = "Start time";
						}
						aGrid.DisplayLayout.Bands[i].Columns[j].Header.Caption = GUIIntercept.ApplyTranslation(keyValue);

						if (aGrid.DisplayLayout.Bands[i].Columns[j].DataType == typeof(System.DateTime))
						{
							if (aGrid.DisplayLayout.Bands[i].Columns[j].Key == Velneto.RISr2.Datastore.DSDetails.SPSDetail.SPS.START_DATETIMEColumn.ColumnName)
							{
								aGrid.DisplayLayout.Bands[i].Columns[j].Format = "t";
							}
							else if (aGrid.DisplayLayout.Bands[i].Columns[j].Key == Velneto.RISr2.Datastore.DSDetails.OrderDetail.ORDERS.REQUEST_DATETIMEColumn.ColumnName)
							{
								aGrid.DisplayLayout.Bands[i].Columns[j].Format = "G";
							}
						}

					}
				}
			}
		}

		public static void SetComboBoxDropDownWidth(Graphics g, ComboBox cbo)
		{
			bool bItems = cbo.DataSource != null && cbo.DisplayMember != null && cbo.DisplayMember != "";
			int width =  cbo.DropDownWidth;
			int itemWidth;
			// The scroll bar width is added only when the list has more items than it shows at
			// once.
			int vertScrollBarWidth =
				(cbo.Items.Count > cbo.MaxDropDownItems)
				? SystemInformation.VerticalScrollBarWidth : 0;

			string s;
			for (int i = 0; i < cbo.Items.Count; i++)
			{
				if (bItems)
				{
					// Data-bound items must be DataRowView with a string or DBNull display column,
					// otherwise the cast throws.
					if (((DataRowView) cbo.Items[i])[cbo.DisplayMember] is DBNull)
					{
						s = "";
					} 
					else
					{
						s = (string) ((DataRowView) cbo.Items[i])[cbo.DisplayMember];
					}
				}
				else
					s = cbo.Items[i].ToString();

				itemWidth = (int) g.MeasureString(s, cbo.Font).Width + vertScrollBarWidth;
				if (itemWidth > width)
				{
					width = itemWidth;
				}
			}
			// The drop-down is never narrower than the combo box itself, nor narrower than its
			// current DropDownWidth.
			cbo.DropDownWidth = (width < cbo.Width) ? cbo.Width : width;
		}

		public static void SetComboBoxDropDownWidth(ComboBox cbo)
		{
			using (Graphics g = cbo.CreateGraphics())
			{
				SetComboBoxDropDownWidth(g, cbo);
			}
		}

		/// <summary>
		/// This method will take the current layout of the grid and convert it to a Worklist Filter
		/// </summary>
		/// <param name="layout">The DisplayLayout of the UltraGrid</param>
		/// <returns>A WorklistFilter containing current used RowFilters</returns>
		public static Datastore.WebReference.WorklistFilter ConvertDisplayLayoutToWorklistFilter(UltraGridLayout layout)
		{
			Datastore.WebReference.WorklistFilter wlFilter = new Datastore.WebReference.WorklistFilter();
			foreach (UltraGridBand uBand in layout.Bands)
			{
				WorklistContainerHelper helper = new WorklistContainerHelper();
				// Sorts are added in the band's SortedColumns order, so the first sorted column is
				// the primary sort key.
				foreach (UltraGridColumn uCol in uBand.SortedColumns)
				{
					helper.addSort(wlFilter, uCol.Key, uCol.DataType, uCol.SortIndicator == SortIndicator.Descending);
				}
				helper = null;

				foreach (ColumnFilter uColFilter in uBand.ColumnFilters)
				{
					foreach (FilterCondition uFilterCond in uColFilter.FilterConditions)
					{
						if (uFilterCond is DateTimeCalendarFilterCondition)
						{
							// A copy of the condition is built so a custom formula value, when not
							// already a DateTime, can be resolved to a concrete date before it is
							// sent.
							DateTimeCalendarFilterCondition dateTimeCondition = new DateTimeCalendarFilterCondition(uColFilter.Column,
								uFilterCond.ComparisionOperator, uFilterCond.CompareValue);
							object comparableDateTimeValue;
							
							if (dateTimeCondition.CompareValue is DateTime)
							{
								comparableDateTimeValue = dateTimeCondition.CompareValue;
							}
							else
							{
								comparableDateTimeValue = DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula(dateTimeCondition.CompareValue.ToString());
							}

							// aClearCurrentFilter is false so that several conditions on one
							// column, or the two ends of a range, add up instead of replacing each
							// other.
							addPagedWLFilter(wlFilter, dateTimeCondition.Column, comparableDateTimeValue, 
								dateTimeCondition.ComparisionOperator, false);
						}
						else
						{
							addPagedWLFilter(wlFilter, uColFilter.Column, uFilterCond.CompareValue,
								uFilterCond.ComparisionOperator, false);
						}
					}
				}
			}
			return wlFilter;
		}

		/// <summary>
		/// This method will parse an object to be used in the SortedList pased to WorklistWebService.
		/// </summary>
		/// <param name="dsFilter"></param>
		/// <param name="aFilterColumn"></param>
		/// <param name="aFilterValue"></param>
		/// <param name="aComparisonOperator"></param>
		/// <param name="aClearCurrentFilter"></param>
		public static void addPagedWLFilter( Datastore.WebReference.WorklistFilter dsFilter, UltraGridColumn aFilterColumn, object aFilterValue, FilterComparisionOperator aComparisonOperator, bool aClearCurrentFilter)
		{			
			WorklistContainerHelper helper = new WorklistContainerHelper();			
			if (aClearCurrentFilter)								
				helper.deleteFilterValue(dsFilter, aFilterColumn.Key);			

			// String. Remove any SQL wildcard chars to begin with.			
			if (aFilterColumn.DataType == typeof(System.String) && aFilterValue.GetType() != typeof(System.DateTime))
			{
				string stringFilterValue = aFilterValue.ToString();
				switch (aComparisonOperator)
				{
					case FilterComparisionOperator.Contains:
					case FilterComparisionOperator.DoesNotContain:						
						// Contains and DoesNotContain wrap the value as "%value%", EndsWith
						// prefixes "%", StartsWith appends "%", and Like turns "*" into "%". The
						// value itself is not stripped of existing "%" or "_".
						stringFilterValue = "%" + stringFilterValue + "%";
						break;
					case FilterComparisionOperator.EndsWith:						
						stringFilterValue = "%" + stringFilterValue;						
						break;
					case FilterComparisionOperator.Like:						
						stringFilterValue = stringFilterValue.Replace('*','%');
						break;
					case FilterComparisionOperator.StartsWith:						
						stringFilterValue += "%";
						break;
					case FilterComparisionOperator.DoesNotStartWith:
					case FilterComparisionOperator.DoesNotEndWith:
					default:
						break;				
				}
				
				helper.addFilterValue(dsFilter, aFilterColumn.Key, stringFilterValue, aComparisonOperator.ToString());
			}
			else if (aFilterColumn.DataType == typeof(System.Decimal))
				helper.addFilterValue(dsFilter, aFilterColumn.Key, decimal.Parse(aFilterValue.ToString()));
			else if (aFilterColumn.DataType == typeof(System.DateTime) || aFilterValue.GetType() == typeof(System.DateTime))
			{
				DateTime tempDt;
				// A value that does not parse as a date leaves the filter unchanged rather than
				// throwing.
				if( DateTime.TryParse(aFilterValue.ToString(), out tempDt))
				{
					if (aFilterColumn.MaskInput == "{date}")
					{
						if (aComparisonOperator == FilterComparisionOperator.Equals)
						{
							// For date-only columns an Equals filter becomes a whole-day range,
							// for example 2024-03-05 becomes from 00:00:00 to 23:59:59 on that
							// day.
							helper.addFilterValue(dsFilter, aFilterColumn.Key, DateTime.Parse(aFilterValue.ToString()).Date, FilterComparisionOperator.GreaterThanOrEqualTo.ToString());
							helper.addFilterValue(dsFilter, aFilterColumn.Key, DateTime.Parse(aFilterValue.ToString()).Date.Add(new TimeSpan(23, 59, 59)), FilterComparisionOperator.LessThanOrEqualTo.ToString());
						}
						else
						{
							// Other operators compare whole days too: "after" and "up to" a day
							// take its last second, the rest its midnight.
							DateTime day = DateTime.Parse(aFilterValue.ToString()).Date;
							if (aComparisonOperator == FilterComparisionOperator.GreaterThan || aComparisonOperator == FilterComparisionOperator.LessThanOrEqualTo)
								day = day.Add(new TimeSpan(23, 59, 59));
							helper.addFilterValue(dsFilter, aFilterColumn.Key, day, aComparisonOperator.ToString());
						}
					}
					else
					{
						helper.addFilterValue(dsFilter, aFilterColumn.Key, DateTime.Parse(aFilterValue.ToString()), aComparisonOperator.ToString());
					}
				}
				else
				{
					return;
				}
			}
			else if (aFilterColumn.DataType == typeof(System.Drawing.Bitmap))
			{
				string val = aFilterValue.ToString();
				// Only the "flags" column passes its operator through; other Bitmap columns are
				// added without one.
				if (aFilterColumn.Key == "flags")
				{
					helper.addFilterValue(dsFilter, aFilterColumn.Key, val , aComparisonOperator.ToString());
				}
				else
				{
					helper.addFilterValue(dsFilter, aFilterColumn.Key, val );
				}
			}	
			else
				throw new NotImplementedException(aFilterColumn.DataType + " is not supported for paged filtering.");
			helper = null;
		}

		#region Modality Availability
		/// <summary>
		/// Returns an exception string for the selected ModalityAvailability_ExceptionRow using
		/// the exception string format in GUIConfiguration
		/// </summary>
		/// <param name="modalityExceptionRow"></param>
		/// <param name="modality"></param>
		/// <param name="pr"></param>
		/// <param name="ai"></param>
		/// <returns></returns>
		public static string GetModalityAvailabilityExceptionString(Datastore.WebReference.Modality.MODALITY_AVAILABLE_EXCEPTIONRow modalityExceptionRow,
			Datastore.WebReference.Modality modality, Datastore.WebReference.PersonResource pr, Datastore.WebReference.AvailabilityIndicator ai)
		{
			
			string str = GUIConfiguration.getInstance().ModalityAvailabilityExceptionStringFormat;

			// An empty configured format yields an empty notice, and the rows and lookups below
			// are never touched.
			if (str.Equals(string.Empty))
			{
				return string.Empty;
			}

			// The index of each token is the positional argument it becomes in string.Format
			// below, so reordering this list without reordering those arguments puts the wrong
			// value under a token.
			string[] stringFormatVariables =
				{
					// Keep the number order of this list
					"{START_DATE}", // 0
					"{END_DATE}", // 1

					"{REASON}", // 2
					"{EXCEPTION_CREATED_PERSON_LAST_NAME}", // 3
					"{EXCEPTION_CREATED_PERSON_FIRST_NAME}", // 4
					"{MODALITY}", // 5
					"{AVAILABILITY}", // 6
					"{LAST_UPDATED}", // 7
					"{PRIORITY}" // 8
				};

			// Replace the string format variables with our own (had to do this for extra date formatting)
			for (int i=0; i < stringFormatVariables.Length; i++)
			{
				if (stringFormatVariables[i] == "{START_DATE}" || stringFormatVariables[i] == "{END_DATE}")
				{
					// "{START_DATE:" becomes "{0:" (and "{END_DATE:" becomes "{1:"), so the
					// configured format can carry a date format after a colon, as in
					// "{START_DATE:d}" giving "{0:d}". The plain "{START_DATE}" form is replaced
					// first.
					string tokenWithFormat = stringFormatVariables[i].Substring(0, stringFormatVariables[i].Length - 1) + ":";
					str = str.Replace(stringFormatVariables[i], "{" + i + "}");
					str = str.Replace(tokenWithFormat, "{" + i + ":");

				}
				else
				{
					str = str.Replace(stringFormatVariables[i], "{" + i + "}");
				}
			}

			// Retrieve and store info
			string modalityDescription = modalityExceptionRow.MODALITYRow.DESCRIPTION;

			// Both lookups assume the creator and availability keys exist in the given datasets; a
			// missing row makes the member access after them throw.
			Datastore.WebReference.PersonResource.PERSONRow exceptionCreator =
				pr.PERSON.FindByPERSON_KEY(modalityExceptionRow.EXCEPTION_CREATED_PERSON_KEY);
			string lastName = exceptionCreator.LAST_NAME;
			string firstName = exceptionCreator.FIRST_NAME;

			Datastore.WebReference.AvailabilityIndicator.AVAILABILITY_INDICATORRow
				availabilityIndicatorRow = ai.AVAILABILITY_INDICATOR.FindByAVAILABILITY_INDICATOR_KEY(
				modalityExceptionRow.AVAILABILITY_INDICATOR_KEY);

			string availability = availabilityIndicatorRow.DESCRIPTION;

			
			// Any brace left in the configured format that is not one of the tokens above reaches
			// string.Format as-is and can make it throw.
			return string.Format(str, 
				modalityExceptionRow.FROM_DATE, modalityExceptionRow.TO_DATE, // 0, 1
				modalityExceptionRow.REASON, lastName, firstName, modalityDescription, availability, // 2-6
				modalityExceptionRow.LAST_UPDATED, modalityExceptionRow.PRIORITY); // 7, 8
		}

		#endregion		

		/// <summary>
		/// This method will sort a table in a dataset by a specific column.
		/// </summary>
		/// <param name="aTableToSort">The table to sort</param>
		/// <param name="columnNameToSoryBy">The column to sort on</param>
		/// <param name="isDescending">Whether to sort in descending order</param>
		/// <returns></returns>
		public static DataTable SortTableBy(DataTable aTableToSort, string columnNameToSoryBy, bool isDescending)
		{
			// The column name is used unquoted in the DataView sort expression, so names with
			// spaces or special characters need brackets from the caller.
			String sortString = columnNameToSoryBy;
			sortString += isDescending ? " DESC" : " ASC";

			DataView dv = new DataView(aTableToSort);			
			dv.Sort = sortString;

			return dv.ToTable();
		}

		public static string GetBracketCommaDelimitedListOfKeys(System.Collections.Generic.List<decimal> alstOfKeys)
		{
			string listOfKeys = string.Empty;
			// An empty list gives an empty string, not "()". For example [1, 2] gives "(1,2)".
			if (alstOfKeys.Count > 0)
			{
				StringBuilder sbListOfKeys = new StringBuilder();
				sbListOfKeys.Append("(");
				foreach (decimal key in alstOfKeys)
				{
					sbListOfKeys.Append(key);
					sbListOfKeys.Append(",");
				}
				listOfKeys = sbListOfKeys.ToString().TrimEnd(new char[] { ',' });
				listOfKeys += ")";
			}
			return listOfKeys;
		}

		#region Save/Restore Window Size

		/// <summary>
		/// Returns the form size stored in the db with the given name. If none exists for
		/// that form, it will simply return the given size
		/// </summary>
		/// <param name="aDefaultSize"></param>
		/// <param name="aFormName"></param>
		/// <returns></returns>
		public static Size GetFormSize(Size aDefaultSize, string aFormName)
		{
			Size formSize = new Size(aDefaultSize.Width, aDefaultSize.Height);

			Dictionary<string, string> formSizeDictionary = GetFormsAndSizesDictionary();
			if (formSizeDictionary.Count > 0)
			{
				// If this form exists we're good. If not we'll return the default size
				if (formSizeDictionary.ContainsKey(aFormName))
				{
					// A stored value without a comma throws here, while non-numeric parts fall
					// back to the default size.
					string width = formSizeDictionary[aFormName].Split(new char[] { ',' })[0];
					string height = formSizeDictionary[aFormName].Split(new char[] { ',' })[1];
					int widthNum = 0;
					int heightNum = 0;
					if (int.TryParse(width, out widthNum) && int.TryParse(height, out heightNum))
					{
						formSize = new Size(widthNum, heightNum);
					}
				}
			}

			return formSize;
		}

		/// <summary>
		/// Returns a dictionary of all key-value pairs in the database for Form Size
		/// </summary>
		/// <returns></returns>
		private static Dictionary<string, string> GetFormsAndSizesDictionary()
		{
			Dictionary<string, string> formsAndSizesDictionary = new Dictionary<string, string>();

			string formSizesString = UserPreferenceContainer.getInstance().FormSizes;
			if (formSizesString != string.Empty)
			{
				// The stored format is "name:width,height" separated by ";". Entries without ":"
				// are skipped, and a repeated form name makes Add throw.
				string[] keyValueArray = formSizesString.Split( new char[]{';'} );
				foreach (string keyValue in keyValueArray)
				{
					if (keyValue.Contains(":"))
					{
						formsAndSizesDictionary.Add( keyValue.Split(new char[]{':'})[0], keyValue.Split(new char[]{':'})[1] );
					}
				}
			}

			return formsAndSizesDictionary;
		}

		/// <summary>
		/// Stores the given form and size in the db. pass everything in, and it will
		/// create the dictionary, add the name/value, and then convert to a string and save
		/// </summary>
		/// <param name="aSizeToSave"></param>
		/// <param name="aFormName"></param>
		public static void SaveFormSize(Size aSizeToSave, string aFormName)
		{
			// Save to db
			// format is "formName:width,height;formName:width,height;"
			string newFormSize = string.Format( "{0},{1}", aSizeToSave.Width, aSizeToSave.Height );

			Dictionary<string, string> formSizeDictionary = GetFormsAndSizesDictionary();
			if (formSizeDictionary.ContainsKey(aFormName))
			{
				// Replace the size for this form
				formSizeDictionary[aFormName] = newFormSize;
			}
			else
			{
				// Add this form w/size to the dictionary
				formSizeDictionary.Add(aFormName, newFormSize);
			}

			// Convert back to a string
			StringBuilder sbFormSizeDictionary = new StringBuilder();
			foreach (KeyValuePair<string, string> keyValuePair in formSizeDictionary)
			{
				// Each value is rebuilt from its comma parts, so every stored value must contain a
				// comma or this throws.
				sbFormSizeDictionary.AppendFormat( "{0}:{1},{2};", keyValuePair.Key, 
					keyValuePair.Value.Split( new char[] { ',' } )[0], keyValuePair.Value.Split( new char[] { ',' } )[1] );
			}

			// Get rid of last semicolon
			string formSizeString = sbFormSizeDictionary.ToString().TrimEnd(new char[]{';'});
			UserPreferenceContainer.getInstance().FormSizes = formSizeString;
		}
		#endregion
		#endregion
	}
}

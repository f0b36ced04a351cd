// Stand-in for r2WordProxy.WordProxy, the report editor that hosts Microsoft Word behind
// WordProxyInf.IReportingSystem. Word can't be had, so this is a plain text editor: a RichTextBox
// that opens, edits, saves and prints one file (.rtf as rich text, anything else as plain text).
// It has no Word fields, bookmarks, macros or speech menu: questions about fields get the answer
// for a document without any, and changes to fields are refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using velvoNor.Fields;
using WordProxyInf;

namespace r2WordProxy
{
    public class WordProxy : IReportingSystem
    {
        private RichTextBox mEditor = NewEditor();
        private string mFileName = "";
        private bool mOpen;
        private DocumentMap mDocumentMap = new DocumentMap();
        private bool mAllowPrinting = true, mAllowSave = true;

        public event EventHandler WordDocumentChanged;
        public event EventHandler DocumentSaveRequested;
        public event EventHandler OnSpeechAccuracyTrainerClick;
        public event EventHandler OnWordRightClick;

        /// <summary>The handle is made at once: under Mono, rich text set before it exists loses its formatting when the editor is hosted.</summary>
        private static RichTextBox NewEditor()
        {
            var editor = new RichTextBox { BorderStyle = BorderStyle.None, HideSelection = false };
            editor.CreateControl();
            return editor;
        }

        public WordProxy()
        {
            Hook();
        }

        private void Hook()
        {
            mEditor.TextChanged += (s, e) => FireWordDocumentChanged();
            mEditor.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) OnWordRightClick?.Invoke(this, EventArgs.Empty); };
            mEditor.KeyDown += (s, e) => { if (e.Control && e.KeyCode == Keys.S) DocumentSaveRequested?.Invoke(this, EventArgs.Empty); };
        }

        /// <summary>The editor is made again after the container disposed it.</summary>
        public Control ProvideEditorControl()
        {
            if (mEditor.IsDisposed)
            {
                string rtf = mEditor.Rtf;
                mEditor = NewEditor();
                mEditor.Rtf = rtf;
                Hook();
            }
            return mEditor;
        }

        private static bool IsRtf(string aFile) => string.Equals(Path.GetExtension(aFile), ".rtf", StringComparison.OrdinalIgnoreCase);

        public void Open(string aFile)
        {
            string text = File.ReadAllText(aFile);
            if (IsRtf(aFile)) mEditor.Rtf = text; else mEditor.Text = text;
            mFileName = aFile;
            mOpen = true;
            mEditor.Modified = false;
        }

        public void Open(string aFile, bool aInstantiateAndStartDocummentChangeTimer) => Open(aFile);
        public void OpenForPrint(string aFile) => Open(aFile);
        public void ReOpen() => Open(mFileName);

        public void OpenNew()
        {
            mEditor.Clear();
            mFileName = "";
            mOpen = true;
            mEditor.Modified = false;
        }

        /// <summary>A new document starts as a copy of the template and is not yet saved anywhere.</summary>
        public void OpenNew(string aTemplate)
        {
            Open(aTemplate);
            mFileName = "";
            mEditor.Modified = true;
        }

        public void Save() => Save(true);

        public void Save(bool bSaveFile)
        {
            if (bSaveFile && mAllowSave && mFileName != "")
                SaveTo(mFileName);
        }

        public void SaveAs(string aFile)
        {
            SaveTo(aFile);
            mFileName = aFile;
        }

        private void SaveTo(string aFile)
        {
            File.WriteAllText(aFile, IsRtf(aFile) ? mEditor.Rtf : mEditor.Text);
            mEditor.Modified = false;
        }

        public void Close() => Close(false);

        public void Close(bool aDeleteOnClose)
        {
            if (aDeleteOnClose && mFileName != "" && File.Exists(mFileName))
                File.Delete(mFileName);
            mEditor.Clear();
            mEditor.Modified = false;
            mFileName = "";
            mOpen = false;
        }

        public void ClosePrintDoc() => Close(false);
        public void CloseApplicationObject() => Close(false);

        public void Dispose()
        {
            if (!mEditor.IsDisposed)
                mEditor.Dispose();
        }

        /// <summary>Prints the document's text, page by page, on the named printer.</summary>
        public void Print(string Printer, int NumCopies)
        {
            if (!mAllowPrinting)
                return;
            string rest = mEditor.Text;
            using (var doc = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(Printer))
                    doc.PrinterSettings.PrinterName = Printer;
                doc.PrinterSettings.Copies = (short)Math.Max(1, NumCopies);
                doc.DocumentName = Path.GetFileName(mFileName);
                doc.BeginPrint += (s, e) => rest = mEditor.Text;
                doc.PrintPage += (s, e) =>
                {
                    e.Graphics.MeasureString(rest, mEditor.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out int chars, out int lines);
                    e.Graphics.DrawString(rest, mEditor.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
                    rest = rest.Substring(Math.Min(Math.Max(chars, 1), rest.Length));
                    e.HasMorePages = rest.Length > 0;
                };
                doc.Print();
            }
        }

        public string FileName { get => mFileName; set => mFileName = value ?? ""; }
        public object Document => mOpen ? mEditor : null;
        public bool Saved { get => !mEditor.Modified; set => mEditor.Modified = !value; }
        public int Zoom { get => (int)Math.Round(mEditor.ZoomFactor * 100); set => mEditor.ZoomFactor = Math.Max(1, value) / 100f; }
        public bool ReadOnly { get => mEditor.ReadOnly; set => mEditor.ReadOnly = value; }
        public bool IsRTL
        {
            get => mEditor.RightToLeft == RightToLeft.Yes;
            set => mEditor.RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
        }
        public bool Visible { set => mEditor.Visible = value; }
        public int BackgroundColor { set => mEditor.BackColor = Color.FromArgb(255, Color.FromArgb(value)); }
        public bool AllowPrinting { set => mAllowPrinting = value; }
        public bool AllowSave { set => mAllowSave = value; }
        public bool AllowClose { set { } }
        public bool AllowOpen { set { } }
        public bool AllowNew { set { } }
        public bool ShowBookmarks { set { } }
        public bool ShadeUserInputs { set { } }
        public bool FullScreen { set { } }
        public bool ScreenUpdate { set { } }
        public Velneto.RISr2.Lib.WordDocumentLayoutTypes WordDocumentLayout { set { } }
        public List<string> ValidNodes { get; set; } = new List<string>();
        public string BaseTemplate { get; set; } = "";
        public string DWCName { get; set; } = "";
        public DocumentMap DocumentMap { get => mDocumentMap; set => mDocumentMap = value; }

        public string GetRTF() => mEditor.Rtf;
        public string GetAllUserInputText() => mEditor.Text;
        public void Undo() => mEditor.Undo();
        public void Redo() => mEditor.Redo();
        public void ReDraw() => mEditor.Invalidate();
        public void Protect() => mEditor.ReadOnly = true;
        public void UnProtect() => mEditor.ReadOnly = false;
        public bool IsEditableRegion() => !mEditor.ReadOnly;
        public bool IsTextSelected() => mEditor.SelectionLength > 0;
        public void DeleteSelection() => mEditor.SelectedText = "";
        public void InsertSpace() => mEditor.SelectedText = " ";
        public void RemoveSpace()
        {
            int at = mEditor.SelectionStart;
            if (at < mEditor.TextLength && mEditor.Text[at] == ' ')
            {
                mEditor.Select(at, 1);
                mEditor.SelectedText = "";
            }
        }
        public void InsertFile(string aFile) => mEditor.SelectedText = File.ReadAllText(aFile);
        public void InsertFileOutsideEditor(string aFile) => mEditor.AppendText(File.ReadAllText(aFile));
        public void ToggleRTLParagraph(bool setRightToLeft) => IsRTL = setRightToLeft;
        public void FireWordDocumentChanged() => WordDocumentChanged?.Invoke(this, EventArgs.Empty);
        public bool IsDocumentChangeCheck() => mEditor.Modified;
        public void InstantiateAndStartDocummentChangeTimer() { }
        public void CheckStartingCharactersInDocument() { }
        public void FixDSOBug() { }
        public void AuditDocumentMap() { }
        public void FinalizeReport() => Save();
        public bool DependencyCheck() => true;
        public bool DependencyCheck2() => true;

        /// <summary>Writes a copy of the document into the directory.</summary>
        public bool WriteRecovery(string recoveryDir)
        {
            if (!mOpen)
                return false;
            string name = mFileName != "" ? Path.GetFileName(mFileName) : "recovery.rtf";
            File.WriteAllText(Path.Combine(recoveryDir, name), IsRtf(name) ? mEditor.Rtf : mEditor.Text);
            return true;
        }

        public void GetDocumentRangeStatistics(Field wField, ref int wCharCount, ref int wWordCount, ref int wLineCount)
        {
            string text = mEditor.Text;
            wCharCount = text.Length;
            wWordCount = text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
            wLineCount = mEditor.Lines.Length;
        }

        // The document has no fields or bookmarks.
        public List<string> GetFieldNamesInDocument() => new List<string>();
        public List<string> GetBookmarkIDs() => new List<string>();
        public Hashtable GetUserInputsAsRTF() => new Hashtable();
        public Field GetCurrentField() => null;
        public string GetParentFieldID() => "";
        public string GetParentFieldID(Field wField) => "";
        public bool IsInsideUserInputField(bool EnforceUserInputField) => false;
        public bool IsInsideHeaderFooter() => false;
        public bool IsAddendumFirst() => false;
        public bool ValidateAddendumFields() => true;
        public DocumentAreas GetSelectionDocumentArea() => DocumentAreas.Body;
        public DocumentMap WriteReportTextToDocumentMap(bool aRTFFormat) => mDocumentMap;
        public DocumentMap WriteUserInputsToDocumentMap(bool aRTFformat) => mDocumentMap;
        public void NextField() { }
        public void MoveToFirstUserInputField() { }
        public void MoveToJumpField(bool aForward) { }
        public void RemoveAllEditors() { }
        public void SetEditorsOnUserInputFields() { }
        public void ClearAllHiddenText() { }
        public void AddSpeechAccuracyTrainerMenuItem() { }
        public void IsSpeechAccuracyTrainerPossible(bool Visible) { }

        private static NotSupportedException NoFields() => new NotSupportedException("The plain report editor has no fields, bookmarks, macros or images.");
        public void RunMacro(string mMacroName) => throw NoFields();
        public void PopField(string mFieldName, string mFieldValue) => throw NoFields();
        public void PopFields(string[] mFieldName) => throw NoFields();
        public void LoadReportImages(string[] aFileNames) => throw NoFields();
        public void InsertImageInReport(string aImageFile) => throw NoFields();
        public void RenameBookmark(string aOldId, string aNewId) => throw NoFields();
        public void RenameBookmarks(List<Field> aOldIds, List<Field> aNewIds) => throw NoFields();
        public void DocumentRunCmd(string aCmd) => throw NoFields();
        public void SetFieldValue(Field aField, string aValue, DocumentMap.FieldContentType aFieldContentType) => throw NoFields();
        public void SetFieldValue(Field aField, string aValue) => throw NoFields();
        public void SetFieldValue(Field aField, byte[] aImage) => throw NoFields();
        public void SetFieldValue(Field aField, Dictionary<decimal, string> newMapping, Dictionary<decimal, string> oldMapping) => throw NoFields();
        public void MoveToField(Field aField) => throw NoFields();
        public void DeleteField(Field aField) => throw NoFields();
        public void ClearField(Field aField) => throw NoFields();
        public void InsertField(ref Field aField) => throw NoFields();
        public void MoveToEndOfField() => throw NoFields();
        public void MoveToStartOfField() => throw NoFields();
        public void SetUserInput(Hashtable UserInputsAsRTF) => throw NoFields();
        public void SetUserInput(Hashtable UserInputsAsRTF, bool ReplaceSection) => throw NoFields();
        public string BuildDocumentToFile(byte[] aTemplate, string aTemplateMap, string aTemplateFileName, byte[] aBody, string aBodyMap) => throw NoFields();
        public int GetStartPositionOfField(Field aField) => throw NoFields();
        public bool IsFieldInHeader(Field aField) => throw NoFields();
        public bool IsFieldInFooter(Field aField) => throw NoFields();
        public DocumentAreas GetFieldDocumentArea(Field aField) => throw NoFields();
        public void SetEditorOnField(Field wField) => throw NoFields();
        public void RemoveEditorOnField(Field wField) => throw NoFields();
        public void MoveToFirstJumpFieldIn(List<Field> wNewlyInsertedFields) => throw NoFields();
        public string GetFieldText(Field wField) => throw NoFields();
        public void NextFieldInRange(List<Field> wFieldsMatchingPhonetic) => throw NoFields();
    }
}

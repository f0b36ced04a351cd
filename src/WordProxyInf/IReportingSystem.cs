/*
 * Contract for a report editor that can also print and finalize reports, joining IPrintingSystem
 * and IDocumentFinalizer. Callers get a Windows Forms control to host the editor. They open, build
 * or insert documents, move among named fields and fill them, and then save, print or close. Field
 * content moves through velvoNor.Fields.Field and DocumentMap objects. Document changes, save
 * requests and menu clicks are reported through events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Peripherals.Printing;
using Velneto.RISr2.velvoNor.Reporting;

namespace WordProxyInf
{
    public interface IReportingSystem : IPrintingSystem, IDocumentFinalizer
    {
        Control ProvideEditorControl();
        void Dispose();
        void FixDSOBug();
        void OpenNew();
        void AuditDocumentMap();
        void Close();
        void ClosePrintDoc();
        void Close(bool aDeleteOnClose);
        void CloseApplicationObject();
        /// <summary>
        /// These settings are write-only, and the interface offers no way to read them back.
        /// </summary>
        Velneto.RISr2.Lib.WordDocumentLayoutTypes WordDocumentLayout { set; }
        bool ShadeUserInputs { set; }
        bool FullScreen { set; }
        bool AllowPrinting { set; }
        bool AllowClose { set; }
        bool AllowOpen { set; }
        bool AllowNew { set; }
        bool AllowSave { set; }
        bool ShowBookmarks { set; }
        int BackgroundColor { set; }
        /// <summary>
        /// Unlike the settings above, ReadOnly can be both read and written.
        /// </summary>
        bool ReadOnly { get; set; }
        void RunMacro(string mMacroName);
        void PopField(string mFieldName, string mFieldValue);
        void PopFields(string[] mFieldName);
        void ReDraw();
        void Protect();
        void UnProtect();
        /// <summary>
        /// Both writers return a DocumentMap, and the flag chooses RTF or plain text content.
        /// </summary>
        velvoNor.Fields.DocumentMap WriteReportTextToDocumentMap(bool aRTFFormat);
        velvoNor.Fields.DocumentMap WriteUserInputsToDocumentMap(bool aRTFformat);
        void Save();
        void Save(bool bSaveFile);
        void SaveAs(string aFile);
        void Open(string aFile);
        void Open(string aFile, bool aInstantiateAndStartDocummentChangeTimer);
        void OpenForPrint(string aFile);
        void OpenNew(string aTemplate);
        void ReOpen();
        void LoadReportImages(string[] aFileNames);
        void InsertImageInReport(string aImageFile);
        bool IsEditableRegion();
        bool IsInsideUserInputField(bool EnforceUserInputField);
        bool IsInsideHeaderFooter();
        bool IsTextSelected();
        void InstantiateAndStartDocummentChangeTimer();
        void CheckStartingCharactersInDocument();
        bool IsDocumentChangeCheck();
        void InsertFile(string aFile);
        void InsertFileOutsideEditor(string aFile);
        void RenameBookmark(string aOldId, string aNewId);
        void RenameBookmarks(List<velvoNor.Fields.Field> aOldIds, List<velvoNor.Fields.Field> aNewIds);
        void NextField();
        void Redo();
        void Undo();
        void DocumentRunCmd(string aCmd);
        string GetAllUserInputText();
        void AddSpeechAccuracyTrainerMenuItem();
        void IsSpeechAccuracyTrainerPossible(bool Visible);
        /// <summary>
        /// These events use the plain EventHandler signature, so they carry no data beyond sender
        /// and EventArgs.
        /// </summary>
        event EventHandler WordDocumentChanged;
        event EventHandler DocumentSaveRequested;
        event EventHandler OnSpeechAccuracyTrainerClick;
        event EventHandler OnWordRightClick;
        List<string> GetFieldNamesInDocument();
        List<string> GetBookmarkIDs();
        /// <summary>
        /// Redeclared with new, this hides IDocumentFinalizer.FinalizeReport. One public
        /// FinalizeReport satisfies both interfaces, but explicit implementations can differ, and
        /// then the call depends on which interface type the caller holds.
        /// </summary>
        new void FinalizeReport();
        /// <summary>
        /// Results come back through the three ref counters rather than a return value, so the
        /// caller must initialize them before the call.
        /// </summary>
        void GetDocumentRangeStatistics(velvoNor.Fields.Field wField, ref int wCharCount, ref int wWordCount, ref int wLineCount);
        bool Visible { set; }
        bool ScreenUpdate { set; }
        void SetFieldValue(velvoNor.Fields.Field aField, string aValue, velvoNor.Fields.DocumentMap.FieldContentType aFieldContentType);
        /// <summary>
        /// Like FinalizeReport, this hides the IDocumentFinalizer overload with the same signature.
        /// Several SetFieldValue overloads accept text with a content type, image bytes, or a pair
        /// of decimal-keyed mappings.
        /// </summary>
        new void SetFieldValue(velvoNor.Fields.Field aField, string aValue);
        void SetFieldValue(velvoNor.Fields.Field aField, byte[] aImage);
        void SetFieldValue(velvoNor.Fields.Field aField, Dictionary<decimal, string> newMapping, Dictionary<decimal, string> oldMapping);
        void MoveToField(velvoNor.Fields.Field aField);
        void MoveToJumpField(bool aForward);
        void DeleteField(velvoNor.Fields.Field aField);
        void ClearField(velvoNor.Fields.Field aField);
        void DeleteSelection();
        /// <summary>
        /// The field is passed by ref, so an implementation can replace the caller's Field
        /// reference.
        /// </summary>
        void InsertField(ref velvoNor.Fields.Field aField);
        void InsertSpace();
        void RemoveSpace();
        void MoveToFirstUserInputField();
        /// <summary>
        /// Template and body each arrive as bytes with a map string, and the result is a single
        /// string.
        /// </summary>
        string BuildDocumentToFile(byte[] aTemplate, string aTemplateMap, string aTemplateFileName, byte[] aBody, string aBodyMap);
        velvoNor.Fields.Field GetCurrentField();
        int GetStartPositionOfField(velvoNor.Fields.Field aField);
        bool IsFieldInHeader(velvoNor.Fields.Field aField);
        bool IsFieldInFooter(velvoNor.Fields.Field aField);
        /// <summary>
        /// Areas use DocumentAreas, in which Header is -1, Body is 0 and Footer is 1.
        /// </summary>
        velvoNor.Fields.DocumentAreas GetFieldDocumentArea(velvoNor.Fields.Field aField);
        velvoNor.Fields.DocumentAreas GetSelectionDocumentArea();
        string GetParentFieldID();
        void MoveToEndOfField();
        void MoveToStartOfField();
        bool IsAddendumFirst();
        bool ValidateAddendumFields();
        bool DependencyCheck();
        bool DependencyCheck2();
        void RemoveAllEditors();
        void SetEditorsOnUserInputFields();
        /// <summary>
        /// GetUserInputsAsRTF and both SetUserInput overloads use the same non-generic Hashtable
        /// type.
        /// </summary>
        Hashtable GetUserInputsAsRTF();
        void SetUserInput(Hashtable UserInputsAsRTF);
        void SetUserInput(Hashtable UserInputsAsRTF, bool ReplaceSection);
        List<string> ValidNodes { get; set; }
        string BaseTemplate { get; set; }
        string DWCName { get; set; }
        /// <summary>
        /// This hides IDocumentFinalizer.DocumentMap, which has the same type and accessors.
        /// </summary>
        new velvoNor.Fields.DocumentMap DocumentMap { get; set; }
        string FileName { get; set; }
        string GetRTF();
        /// <summary>
        /// The document is exposed only as object, so callers must cast it to use it.
        /// </summary>
        object Document { get; }
        bool Saved { get; set; }
        int Zoom { get; set; }
        void SetEditorOnField(velvoNor.Fields.Field wField);
        void RemoveEditorOnField(velvoNor.Fields.Field wField);
        void MoveToFirstJumpFieldIn(List<velvoNor.Fields.Field> wNewlyInsertedFields);
        string GetFieldText(velvoNor.Fields.Field wField);
        void NextFieldInRange(List<velvoNor.Fields.Field> wFieldsMatchingPhonetic);
        string GetParentFieldID(velvoNor.Fields.Field wField);
        void ToggleRTLParagraph(bool setRightToLeft);
        bool IsRTL { get; set; }
        /// <summary>
        /// Success is reported as a bool rather than by an exception.
        /// </summary>
        bool WriteRecovery(string recoveryDir);
        void FireWordDocumentChanged();
        void ClearAllHiddenText();
    }
}

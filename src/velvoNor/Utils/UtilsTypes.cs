/*
 * Shared utility types: calendar sort modes, double-click actions, folder-selection modes, login
 * states, navigation group styles, pedal functions, PR and QA list settings, and a popup size
 * record. Also declares handler signatures for background work on a DataSetContainer with a form,
 * for reporting an error after asynchronous work, and an interface exposing a GlobalEventHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// Numbering starts at 1, so default(AppointmentCalendarSortType) has no name.
    /// </summary>
    public enum AppointmentCalendarSortType
    {
        SortByModalityType = 1,
        SortByLocation = 2
    }

    /// <summary>
    /// The handler receives the data-set container and the form together with the usual event pair.
    /// </summary>
    public delegate void BackgroundThreadDelegate(object sender, EventArgs e, DataSetContainer dsc, Form form);

    public enum DOUBLE_CLICK_ACTION
    {
        PatientMode = 0,
        Financials = 1,
        Documentation = 2,
        Diagnose = 3,
        CreateEditReport = 4,
        PostExam = 5
    }

    /// <summary>
    /// A mutable struct with public fields: a copy taken from a collection is independent, so
    /// changing it leaves the stored value unchanged.
    /// </summary>
    public struct DWPopupSizeDefinition
    {
        public string DWName;
        public string PopupButtonName;
        public Size PopupSize;
        public Point Location;
    }

    /// <summary>
    /// Numbering starts at 1, so zero is not a named mode.
    /// </summary>
    public enum FOLDER_SELECTION_MODE
    {
        AllFolders = 1,
        SingleFolder = 2,
        LatestFolder = 3
    }

    public delegate void HandleErrorAfterAsyncDelegate(Form form, string errMsg);

    /// <summary>
    /// Exposes a GlobalEventHandler only through the read-only EventManager property.
    /// </summary>
    public interface IGlobalEventHandler
    {
        GlobalEventHandler EventManager { get; }
    }

    /// <summary>
    /// Untried is zero, so a new LoginState reads as not yet attempted.
    /// </summary>
    public enum LoginState
    {
        Untried = 0,
        Successful = 1,
        Failed = 2,
        Aborted = 3
    }

    public enum NAVGROUPSTYLE
    {
        Default = 0,
        SmallImages = 1,
        SmallImagesWithText = 2,
        LargeImages = 3,
        LargeImagesWithText = 4,
        LargeImagesWithTextBelow = 5
    }

    /// <summary>
    /// NONE is zero, and the other pedal functions are numbered 1 to 5.
    /// </summary>
    public enum PEDAL_FUNCTIONS
    {
        NONE = 0,
        PLAY = 1,
        RECORD = 2,
        FRWD = 3,
        FFWD = 4,
        STOP = 5
    }

    public enum PRListLevel
    {
        Report = 0,
        Study = 1
    }

    public enum PRListType
    {
        PercentPerRadiologist = 0,
        NumberPerRadiologist = 1,
        PercentRandom = 2,
        NumberRandom = 3
    }

    public enum QAListType
    {
        NumberOfStudiesRandomized = 0,
        PercentOfStudiesRandomized = 1,
        PercentOStudiesFromOneCriteria = 2,
        NumberOfStudiesFromOneCriteria = 3
    }
}

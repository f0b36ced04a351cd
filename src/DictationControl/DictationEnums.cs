/*
 * Dictation record modes, and signed seek directions where NOTSEEKING is zero.
 */
namespace Velneto.RISr2.DictationControl
{
    public enum RecordMode
    {
        Insert = 0,
        Overwrite = 1
    }

    public enum SeekDirection
    {
        NOTSEEKING = 0,
        RWD = -1,
        FWD = 1
    }
}

using System;

namespace Velneto.RISr2.DictationControl
{
  /**
   * Class for storing a segment of the timeaxis where sections of the recording 
   * have been removed (or re-inserted)
   * Locked segments are those where no more recordings are allowed,
   * also on lower levels.
   * In other words those segments where recordings are inserted
   * and the level under them are locked.
   * Sections under other locked sections (from the on that have
   * been inserted at at the segment) are not locked.
   */
  public class Segment : IDisposable
  {
    /// <summary>
    /// An mEnd of 0 counts as "no end yet" in the start setter.
    /// </summary>
    private int mStart = 0;
    private int mEnd = 0;
    private bool mLocked = false;
    private bool mHasFocus = false;

    public Segment(int aStart, int aEnd, bool aLocked)
    {
      // locked is assigned last, so start and end are stored before the lock makes their setters
      // ignore values.
      start = aStart;
      end = aEnd;
      locked = aLocked;
      mHasFocus = false;
    }

    public Segment(int aStart, int aEnd)
    {
      start = aStart;
      end = aEnd;
      mHasFocus = false;
    }

    public Segment(int aStart)
    {
      start = aStart;
      end = aStart;
      mHasFocus = false;
    }
    public Segment()
    {
      start = 0;
      end = 0;
      locked = false;
      mHasFocus = false;
    }
    /// <summary>
    /// Start of the Segment
    /// </summary>
    public int start
    {
      // This is ignored when locked or when the value is negative. A start past a nonzero end
      // becomes the new end: with 2..5, setting start=8 gives 5..8. With end 0, setting start=7
      // gives 7..7.
      set
      {
        //Start and end will be the same if this segment is an
        //existing deleted segment where val is set to actually removed one
        if (!mLocked)
          if (value >= 0)
            if (value <= mEnd || mEnd == 0)
            {
              mStart = value;
              mEnd = (mEnd == 0) ? value : mEnd;
            }
            else
            {
              mStart = mEnd;
              mEnd = value;
            }
      }
      get
      {
        return mStart;
      }
    }

    /// <summary>
    /// End of the segment
    /// </summary>
    public int end
    {
      // This is ignored when locked. A value not above start becomes the new start: with start 5,
      // setting end=3 gives 3..5.
      set
      {
        if (!mLocked)
        if (value > mStart)
          mEnd = value;
        else
        {
          mEnd = mStart;
          mStart = value;
        }
      }
      get
      {
        return mEnd;
      }
    }

    /// <summary>
    /// Locked flag
    /// </summary>
    public bool locked
    {
      set
      {
        mLocked = value;
      }
      get
      {
        return mLocked;
      }
    }

    /// <summary>
    /// Focus flag
    /// </summary>
    public bool hasFocus
    {
      set
      {
        mHasFocus = value;
      }
      get
      {
        return mHasFocus;
      }
    }

    #region IDisposable Members

    public void Dispose()
    {
      
      throw new Exception("The method or operation is not implemented.");
    }

    #endregion
  }
}

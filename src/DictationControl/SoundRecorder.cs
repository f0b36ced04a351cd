/*
 * Keeps one dictation, named by an alias, in step with an IRecordingSystem engine. It mirrors the
 * engine's position and stream length locally, along with flags a UI reads to enable its controls.
 * A Windows Forms timer calls update() every 300 ms. update() re-reads position and length, moves
 * the user segment while an insert is being recorded, recomputes the playable, recordable and
 * seekable flags, and raises Updated. Engine events such as play, record, stop, seek, open and
 * close set the state flags. Continuous rewind and fast-forward run on a second timer, which steps
 * the engine typed "mciRecordingSystem" itself and only refreshes the position for any other
 * engine. Most methods call the engine without a null check, so recordingSystem must be set before
 * open, record or seek.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.Logging;
using log4net;
using Velneto.RISr2.Lib.LogWriter;

namespace Velneto.RISr2.DictationControl
{
	/// <summary>
	/// Summary description for SoundRecorder.
	/// </summary>
	public class SoundRecorder
	{
        #region CDPerformanceLogging
        /// <summary>
        /// Shared by every instance; record() writes its elapsed times here only when debug output
        /// is enabled for this logger.
        /// </summary>
        public static readonly ILog CDPerformanceLogger = Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("Performance.CD");
        #endregion

		/// <summary>
		/// Created and enabled in the constructor with a 300 ms interval; each tick calls update()
		/// on the UI thread. activate() and deactivate() start and stop it, and Dispose() releases
		/// it.
		/// </summary>
		private System.Windows.Forms.Timer mUpdateTimer;
        /// <summary>
        /// Stays null until an engine is assigned through recordingSystem, which creates it with
        /// the engine's WindingSpeed as its interval.
        /// </summary>
        private System.Timers.Timer mSeekTimer;
		
		/// <summary>
		/// Spans the whole dictation from 0 to its length at the time lockDictation ran. record()
		/// refuses to record at any position from its start up to, but not including, its end.
		/// </summary>
		private Segment mSegmentLock;
		/// <summary>
		/// Set by callers. record() deletes or shifts it, and while an insert is recording,
		/// updateSegments moves its bounds by however much audio has been added.
		/// </summary>
		private Segment mUserSegment;
		/// <summary>
		/// Marks where the current insert recording began. Its end follows the recording position
		/// on each update, and each step is applied to mUserSegment.
		/// </summary>
		private Segment mTempSegment;

		/// <summary>
		/// Every playback, recording and file call is passed to this engine together with mAlias.
		/// </summary>
		private IRecordingSystem mRecordingSystem;

		///Variables Strings
		private string mAlias = "";
		/// <summary>
		/// Replaced only through the filename property, so mFileExists is re-checked on each
		/// change; reset() clears it directly.
		/// </summary>
		private string mFilename = "";
		
		///Variable Ints
		private int mStreamLength = 0;
		/// <summary>
		/// Position and length are in whatever units the engine's getStreamPosition and
		/// getStreamLength return. seekToPos accepts values from 0 up to and including
		/// mStreamLength.
		/// </summary>
		private int mPosition = 0;
		
        /// Structures
        private RecordingFormat mRecordingFormat = new RecordingFormat();
        
        ///Variables Bools
		private bool mFileExists = false;
		/// <summary>
		/// Opened, playing and recording are set by engine events, ActivateDictation,
		/// DeactivateDictation and ClearState. The rewind, forward, play, record and append flags
		/// below are derived again on every update().
		/// </summary>
		private bool mIsOpened = false;
		private bool mIsPlaying = false;
		private bool mIsRecording = false; 
		/// <summary>
		/// record() sets one of these two before starting an insert, and stop() clears it. While
		/// either is set, updateSegments and stop() shift mUserSegment by the length of the new
		/// audio.
		/// </summary>
		private bool mIsInsertingBeforeSegment = false;
		private bool mIsInsertingIntoSegment = false;
		private bool mIsRwdable = false;
        private bool mIsFwdable = false;
        private bool mIsPlayable = false;
		private bool mIsRecordable = false;
		private bool mIsAppendable = false;
        /// <summary>
        /// Caller policy, never changed by this class. update() combines the recording and
        /// appending flags into mIsRecordable and mIsAppendable, and toggleRecordMode switches to
        /// Overwrite only when mAllowOverwritting is true.
        /// </summary>
        private bool mAllowRecording = false;
        private bool mAllowAppending = false;
        private bool mAllowOverwritting = false;
        private bool mResumePlayOnSeek = false;
        /// <summary>
        /// When true, update() clears mIsRecordable and so also mIsAppendable. This flag is
        /// separate from mSegmentLock.
        /// </summary>
        private bool mLocked;

        // event handler delegate
        public delegate void UpdateEventHandler(object sender, int e);
        // event handlers
        public event UpdateEventHandler Updated;

        public static event KeyEventHandler DictationExists;

        /// <summary>
        /// The target of the last seek. During an mci seek it accumulates one step per tick, and
        /// seekStop resets it to 0 when that seek ends.
        /// </summary>
        private int mPosToSeek = 0;
        /// <summary>
        /// Latched true by seekToPos and seekStart whenever playback is active, and cleared only by
        /// stop(). seekStop and the end-of-stream logic in update() use it to decide whether to
        /// resume playing.
        /// </summary>
        private bool mWasPlaying = false;
        /// <summary>
        /// The distance moved per seek tick for the mci engine; reset() restores it to 1000.
        /// </summary>
        private int mSeekChange = 1000;
        /// <summary>
        /// Set in seekStart to the direction's numeric value times mSeekChange, and added to
        /// mPosToSeek on each mci seek tick.
        /// </summary>
        private int mPositionOffset = 0;
		/// <summary>
		/// NOTSEEKING when idle. For the mci engine it also stops seekStart from starting a second
		/// seek while one is running.
		/// </summary>
		private SeekDirection mSeekDirection = SeekDirection.NOTSEEKING;

        /// <summary>
        /// Set by onSeekEvent so the next update() re-reads position and length from the engine
        /// even when nothing is playing; update() clears it again.
        /// </summary>
        private bool mPosChanged = false;
		/// <summary>
		/// The recordMode setter accepts a change only while this is true. Play, record and seek
		/// events all clear it.
		/// </summary>
		private bool mIsRecordInStandBy = false;
		/// <summary>
		/// Starts as Insert and is replaced in the constructor by the UI's mode when a UI is given.
		/// </summary>
		private RecordMode mRecordMode = RecordMode.Insert;
		/// <summary>
		/// Raised whenever segments are altered and cleared at the end of every update(), so it is
		/// true only until the next update.
		/// </summary>
		private bool mSegmentsChanged = false;

		/// <summary>
		/// Owner of the message boxes record() shows, and the synchronizing object that marshals
		/// seek-timer ticks onto the UI thread.
		/// </summary>
		private SoundRecorderUI mSoundRecorderUI = null;

        /// <summary>
        /// True while an mci seek is in progress, so update() does not raise Updated for every
        /// intermediate step.
        /// </summary>
        private bool mHoldUpdatedEvents = false;

		public SoundRecorder(SoundRecorderUI aDictControl)
		{
			// update() reaches the engine only while recording or once an alias is set, so ticks
			// that arrive before an engine is assigned never call into it.
			initUpdateTimer(300);

			mSoundRecorderUI = aDictControl;

            // Defaults to 16 kHz, 16-bit, mono PCM. open() writes this format to a new file, but
            // for an existing file it is replaced by the file's own format; reset() restores these
            // same values.
            mRecordingFormat.SamplesPerSecond = 16000;
            mRecordingFormat.BitsPerSample = 16;
            mRecordingFormat.Channels = 1;
            mRecordingFormat.Format = "pcm";  

			
			// Without a UI the mode stays Insert.
			if(aDictControl != null)
				mRecordMode = aDictControl.RecordMode;
		}


		public SoundRecorderUI SoundRecorderUI
		{
			get{ return mSoundRecorderUI;}
		}


		public string alias
		{
			get{return mAlias;}
		}


		public string filename
		{
			get{return mFilename;}
            set
            {
                mFilename = value;
                doesFileExist(); // check if file exists when define file name
            }
		}

		public int streamLength
		{
			get{return mStreamLength;}
			set{mStreamLength = value;}
			
		}


		public int position
		{
			get{return mPosition;}
			set{mPosition = value;}
			
		}

		public int bitspersample
		{
			get{return mRecordingFormat.BitsPerSample;}
            set { mRecordingFormat.BitsPerSample = value; }
		}

		public int samplespersec
		{
			get{return mRecordingFormat.SamplesPerSecond;}
            set { mRecordingFormat.SamplesPerSecond = value; }
		}


		public int channels
		{
			get{return mRecordingFormat.Channels;}
            set { mRecordingFormat.Channels = value; }
		}


		public bool fileExists
		{
			get{return mFileExists;}
		}


		public bool isOpened
		{
			get{return mIsOpened;}
			set{mIsOpened = value;}
		}


		public bool isPlaying
		{
			get{return mIsPlaying;}
			set{mIsPlaying = value;}
		}


		public bool isRecording
		{
			get{return mIsRecording;}
			set{mIsRecording = value;}
		}


		public bool isRwdable
		{
			get{return mIsRwdable;}
		}


		public bool isPlayable
		{
			get{return mIsPlayable;}
		}


		public bool isFwdable
		{
			get{return mIsFwdable;}
		}


		public bool isRecordable
		{
			get{return mIsRecordable;}
		}


		public bool isAppendable
		{
			get {return mIsAppendable;}
		}

		/// <summary>
		/// Reports stopped when no engine is assigned.
		/// </summary>
		public bool isStopped
		{
			get
			{ 
				if(mRecordingSystem != null)
				{
					return mRecordingSystem.isStopped();
				
				}
				else return true;
			}
		}
		public bool Locked
		{
			get {return mLocked;}
			set { mLocked = value;}
		}

        public bool allowRecording
        {
            get { return mAllowRecording; }
            set { mAllowRecording = value; }
        }


        public bool allowAppending
        {
            get { return mAllowAppending; }
            set { mAllowAppending = value; }
        }

        public bool allowOverwritting
        {
            get { return mAllowOverwritting; }
            set { mAllowOverwritting = value; }
        }

        public bool resumePlayOnSeek
        {
            get { return mResumePlayOnSeek; }
            set { mResumePlayOnSeek = value; }
        }
        /// <summary>
        /// Read and written straight through to the engine, so an engine must already be set.
        /// </summary>
        public bool acousticFeedback
        {
            get { return mRecordingSystem.AcousticFeedback; }
            set { mRecordingSystem.AcousticFeedback = value; }
        }
		public int posToSeek
		{
			get{return mPosToSeek;}
		}


		public SeekDirection seekDirection
		{
			get{return mSeekDirection;}
		}

		/// <summary>
		/// Returns 0 and ignores writes while no engine is assigned.
		/// </summary>
		public int AutoBackspaceIntreval
		{
			get
			{
				if(mRecordingSystem != null)
					return mRecordingSystem.AutoBackspaceIntreval;
				else
					return 0;
			}
			set
			{
				if(mRecordingSystem != null)
					mRecordingSystem.AutoBackspaceIntreval = value;
			}
		}

        public int seekChange
        {
            get { return mSeekChange; }
            set { mSeekChange = value; }
        }

        public bool wasPlaying
        {
            get { return mWasPlaying; }
        }

		public bool isRecordInStandBy
		{
			get{return mIsRecordInStandBy;}
			set{mIsRecordInStandBy = value;}
		}
		public RecordMode recordMode
		{
			get{return mRecordMode;}
			// Writes are silently dropped unless recording is in standby. toggleRecordMode changes
			// mRecordMode directly and is not subject to this condition.
			set
			{ 
				if(mIsRecordInStandBy)
					mRecordMode = value;
			}
		}

		public bool segmentChanged
		{
			get{return mSegmentsChanged;}
			set{mSegmentsChanged = value;}
		}

		public Segment segmentLock
		{
			get{return mSegmentLock;}
		}

		public Segment userSegment
		{
			get{return mUserSegment;}
			// Replacing the segment flags the change for Updated listeners until the next
			// update().
			set{mUserSegment = value;
				mSegmentsChanged = true;}
		}

		public event EventHandler AfterRecordingSystem_Changed;
		public event EventHandler BeforeRecordingSystemChanged;
		/// <summary>
		/// Setting the engine raises BeforeRecordingSystemChanged, then the engine is initialised.
		/// Only after that is its WindingSpeed used as the seek timer interval and its events
		/// hooked up. Any old engine is unhooked first, so its events no longer reach this recorder.
		/// </summary>
		public IRecordingSystem recordingSystem
		{
			get {return mRecordingSystem;}
			set
			{
				if(BeforeRecordingSystemChanged != null)
					BeforeRecordingSystemChanged(this, null);

				if(mRecordingSystem != null)
					UnsubscriveToEvents();
				if(value != null)
				{
					mRecordingSystem = value;
					mRecordingSystem.initialize();
					initSeekTimer(mRecordingSystem.WindingSpeed);
					SubscribeToEvents();
				}
				else
				{
					mRecordingSystem = null;
				}

				if(AfterRecordingSystem_Changed != null)
					AfterRecordingSystem_Changed(this, null);
			}
		}

		/// <summary>
		/// Both queries ask the engine about the current alias only.
		/// </summary>
		public bool isDirty()
		{
			return mRecordingSystem.isDirty(mAlias);
		}

		public bool isAudioChanged()
		{
			return mRecordingSystem.isAudioChanged(mAlias);
		}


        public bool SingleProcessorAffinity
        {
            get { return mRecordingSystem.SingleProcessorAffinity; }
            set { mRecordingSystem.SingleProcessorAffinity = value; }
        }
		
		/// <summary>
		/// Does nothing unless update() last found the dictation playable, meaning it is open, not
		/// recording and has a length greater than 0.
		/// </summary>
		public void play()
		{
			if(mIsPlayable)
			{
				mRecordingSystem.play(mAlias);
            }
		}


		public void clear()
		{
			mRecordingSystem.clear(mAlias);
		}


		public void stop()
		{
			// Any engine error is swallowed, so the segment bookkeeping below still runs after a
			// failed stop.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				mRecordingSystem.stop(mAlias);
				Cursor.Current = Cursors.Default;
			}
			catch{}
			mWasPlaying = false;

			// Overwrite inside a segment collapses it to zero length at its start; stopping closes
			// it at the current position. For example, start = end = 2000 and stopping at 5000
			// gives a segment of 2000–5000.
			if(mUserSegment != null && mUserSegment.start == mUserSegment.end)
				mUserSegment.end = mPosition;


			// Adds any audio recorded since the last update() by moving both bounds. For example,
			// a temporary end of 3000 with the position now at 3600 moves the segment 600 later.
			if(mIsInsertingBeforeSegment)
			{
				int offset = mPosition - mTempSegment.end;
				mUserSegment.end += offset;
				mUserSegment.start += offset;
				mIsInsertingBeforeSegment = false;
			}

			// Recording inside the segment only lengthens it, so only its end moves by the same
			// offset.
			if(mIsInsertingIntoSegment)
			{
				int offset = mPosition - mTempSegment.end;
				mUserSegment.end += offset;
				mIsInsertingIntoSegment = false;
			}

		}


		public void open(string aFilename, string aAlias)
		{

            Logger.Log(102054, "FileName: " + aFilename + Environment.NewLine +
                            "Alias: " + aAlias);

 
			mAlias = aAlias;

			// Assigning through the property refreshes mFileExists before the test below.
			filename = aFilename;
			System.IO.FileInfo myFileInfo = new System.IO.FileInfo(filename);

			// mFileExists is tested first, so Length is never read for a missing file, where
			// FileInfo.Length would throw. An existing empty file is opened as a new one.
			if(mFileExists && myFileInfo.Length > 0)
			{
				// The order matters. onOpenEvent reads length and position from the now-open
				// stream, activate() resumes polling, and only then is the file's format read
				// back.
				mRecordingSystem.open(mFilename, mAlias);
				onOpenEvent();
				activate();
				mRecordingFormat = mRecordingSystem.getRecordingFormat(mAlias);
			}
			else
			{
				// A new stream takes the recorder's current format, which is the constructor
				// default unless the format properties were set.
				mRecordingSystem.openNew(mFilename, mAlias);
				onOpenEvent();
				activate();
				mRecordingSystem.setRecordingFormat(mAlias, mRecordingFormat);
			}
        }


		public void close(string aAlias)
		{
			Logger.Log(102055, "Alias: " + aAlias);

			// Local state is reset through onCloseEvent even when there is no engine to close.
			if(mRecordingSystem != null)
				mRecordingSystem.close(aAlias);

			onCloseEvent();
		}

		public void record()
		{
            if (CDPerformanceLogger.IsDebugEnabled)
                CDPerformanceLogger.Debug("SoundRecorder.record started");

            // The start time for the total elapsed time logged at the end.
            int start = System.Environment.TickCount;
			// Stop playback first so the new voice does not record over the previous voice
			if(mIsPlaying)
				stop();

			// The cases are tested in order: inside the locked segment (recording refused),
			// strictly inside the user segment, at or before the user segment's start, and
			// anywhere else. A position exactly at the user segment's end or past it falls into
			// the last case.
			if(mSegmentLock != null && 
				mSegmentLock.start <= mPosition && mPosition < mSegmentLock.end)
			{
				//Locked segment
				MessageBoxCS.Show(mSoundRecorderUI, "This segment is locked", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if(mUserSegment != null && 
				mUserSegment.start < mPosition && mPosition < mUserSegment.end)
			{
				//inside a user segment
				if(recordMode == RecordMode.Overwrite)
				{
					// For a segment 2000–6000 with the position at 4000: seek to 2000, which also
					// refreshes mPosition through onSeekEvent, delete 2000–6000, and collapse the
					// segment to 2000–2000. stop() later sets its end.
					seekToPos(mUserSegment.start);
					mRecordingSystem.delete(mAlias, mUserSegment.start, mUserSegment.end);
					mSegmentsChanged = true;
					mUserSegment.start = mPosition;
					mUserSegment.end = mUserSegment.start;
					mSegmentsChanged = true;
					try
					{
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug("SoundRecorder.record Recording inside a user segment record mode - overwrite. Calling record in recording system");
                        int sysrecordstart = System.Environment.TickCount;
						mRecordingSystem.record(mAlias);
                        int sysrecordstop = System.Environment.TickCount;
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug(string.Format("SoundRecorder.record Recording inside a user segment record mode - overwrite. record in recording system ended. Elapsed: {0} ms", sysrecordstop - sysrecordstart));
					}
					catch(Exception ex)
					{
						// An exception from the "SmIaCore.Session.1" source whose message mentions
						// the device being in use is reported as a missing microphone. Any other
						// exception from that source gets a general message, and exceptions from
						// any other source are rethrown. The same handling is repeated in each
						// branch below.
						if(ex.Source=="SmIaCore.Session.1" && ex.Message.Contains("Audio device is currently in use"))
						{  //Microphone is not connected
						   Logger.Log(123552, string.Format("Sound Recorder.record - Microphone is not connected. Exception: {0}", ex.ToString()));
						   MessageBoxCS.Show(mSoundRecorderUI, "Check if the microphone is connected.", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
						else if(ex.Source=="SmIaCore.Session.1")
						{   //during recording Microphone is being used by another process.
							Logger.Log(123552, string.Format("Sound Recorder.record - An error occurred while recording. Exception: {0}", ex.ToString()));
							MessageBoxCS.Show(mSoundRecorderUI, "An error occurred while recording", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);                            
						}
						else
							throw;
					}
				}
				else if(recordMode == RecordMode.Insert)
				{
					// New audio lands inside the segment. updateSegments then extends its end by
					// the distance the recording position moves from mTempSegment.
					mIsInsertingIntoSegment = true;
					mTempSegment = new Segment(mPosition);
					try
					{
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug("SoundRecorder.record Recording inside a user segment record mode - insert. Calling record in recording system");
                        int sysrecordstart = System.Environment.TickCount;
                        mRecordingSystem.record(mAlias);
                        int sysrecordstop = System.Environment.TickCount;
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug(string.Format("SoundRecorder.record Recording inside a user segment record mode - insert. record in recording system ended. Elapsed: {0} ms", sysrecordstop - sysrecordstart));
					}
					catch(Exception ex)
					{
						if(ex.Source=="SmIaCore.Session.1" && ex.Message.Contains("Audio device is currently in use"))
						{  //Microphone is not connected
						   Logger.Log(123552, string.Format("Sound Recorder.record - Microphone is not connected. Exception: {0}", ex.ToString()));
						   MessageBoxCS.Show(mSoundRecorderUI, "Check if the microphone is connected.", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
						else if(ex.Source=="SmIaCore.Session.1")
						{   //during recording Microphone is being used by another process.
							Logger.Log(123552, string.Format("Sound Recorder.record - An error occurred while recording. Exception: {0}", ex.ToString()));
							MessageBoxCS.Show(mSoundRecorderUI, "An error occurred while recording", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
						else
							throw;
					}
				}
			}
			else if(mUserSegment != null && 
				mPosition <= mUserSegment.start)
			{
				if(recordMode == RecordMode.Overwrite)
				{
					// For the position at 1000 and a segment at 4000–7000: delete 1000–4000,
					// giving an offset of 3000, so the segment becomes 1000–4000. The
					// insert-before tracking then pushes it later as new audio is recorded.
					int theOffset = mUserSegment.start - mPosition;
					mTempSegment = new Segment(mPosition, mUserSegment.start);
					mRecordingSystem.delete(mAlias, mTempSegment.start, mTempSegment.end);
					mTempSegment = null;

					mUserSegment.start -= theOffset;
					mUserSegment.end -= theOffset;
					mIsInsertingBeforeSegment = true;
					// A fresh temporary segment starting at the recording point. Its end of 0
					// means not yet set to updateSegments.
					mTempSegment = new Segment(mPosition);
					try
					{
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug("SoundRecorder.record Recording before a user segment record mode - overwrite. Calling record in recording system");
                        int sysrecordstart = System.Environment.TickCount;
                        mRecordingSystem.record(mAlias);
                        int sysrecordstop = System.Environment.TickCount;
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug(string.Format("SoundRecorder.record Recording before a user segment record mode - overwrite. record in recording system ended. Elapsed: {0} ms", sysrecordstop - sysrecordstart));
					}
					catch(Exception ex)
					{
						if(ex.Source=="SmIaCore.Session.1" && ex.Message.Contains("Audio device is currently in use"))
						{  //Microphone is not connected
						   Logger.Log(123552, string.Format("Sound Recorder.record - Microphone is not connected. Exception: {0}", ex.ToString()));
						   MessageBoxCS.Show(mSoundRecorderUI, "Check if the microphone is connected.", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
						else if(ex.Source=="SmIaCore.Session.1")
						{  //during recording Microphone is being used by another process.
							Logger.Log(123552, string.Format("Sound Recorder.record - An error occurred while recording. Exception: {0}", ex.ToString()));
							MessageBoxCS.Show(mSoundRecorderUI, "An error occurred while recording", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);                            
						}
						else
							throw;
					}
					
				}
				// Insert in front of the segment deletes nothing; the segment is just moved later
				// as audio arrives.
				if(recordMode == RecordMode.Insert)
				{
					//User is in Insert mode
					mIsInsertingBeforeSegment = true;
					mTempSegment = new Segment(mPosition);
					try
					{
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug("SoundRecorder.record Recording before a user segment record mode - insert. Calling record in recording system");
                        int sysrecordstart = System.Environment.TickCount;
						mRecordingSystem.record(mAlias);
                        int sysrecordstop = System.Environment.TickCount;
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug(string.Format("SoundRecorder.record Recording before a user segment record mode - insert. record in recording system ended. Elapsed: {0} ms", sysrecordstop - sysrecordstart));
					}
					catch(Exception ex)
					{
						if(ex.Source=="SmIaCore.Session.1" && ex.Message.Contains("Audio device is currently in use"))
						{  //Microphone is not connected
						   Logger.Log(123552, string.Format("Sound Recorder.record - Microphone is not connected. Exception: {0}", ex.ToString()));
						   MessageBoxCS.Show(mSoundRecorderUI, "Check if the microphone is connected.", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
						else if(ex.Source=="SmIaCore.Session.1")
						{  //during recording Microphone is being used by another process.
							Logger.Log(123552, string.Format("Sound Recorder.record - An error occurred while recording. Exception: {0}", ex.ToString()));
							MessageBoxCS.Show(mSoundRecorderUI, "An error occurred while recording", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);                            
						}
						else
							throw;
					}
				}

			}
				//Not inside of a user segment
			else
			{
				// Only this last case consults mIsRecordable, so with the dictation closed,
				// recording disallowed or locked, it does nothing.
				if(mIsRecordable)
				{
					if(mRecordMode == RecordMode.Insert)
					{
						try
						{
							//Outside of a segment boundary, insert mode
						  {
                              if (CDPerformanceLogger.IsDebugEnabled)
                                  CDPerformanceLogger.Debug("SoundRecorder.record Recording in an unknown location record mode - insert. Calling record in recording system");
                              int sysrecordstart = System.Environment.TickCount;
							   mRecordingSystem.record(mAlias);
                              int sysrecordstop = System.Environment.TickCount;
                              if (CDPerformanceLogger.IsDebugEnabled)
                                  CDPerformanceLogger.Debug(string.Format("SoundRecorder.record Recording in an unknown location record mode - insert. record in recording system ended. Elapsed: {0} ms", sysrecordstop - sysrecordstart));
						  }
						}
						catch(Exception ex )
						{
							if(ex.Source=="SmIaCore.Session.1" && ex.Message.Contains("Audio device is currently in use"))
							{  //Microphone is not connected
							   Logger.Log(123552, string.Format("Sound Recorder.record - Microphone is not connected. Exception: {0}", ex.ToString()));
							   MessageBoxCS.Show(mSoundRecorderUI, "Check if the microphone is connected.", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
							}
							else if(ex.Source=="SmIaCore.Session.1")
							{  //during recording Microphone is being used by another process.
								Logger.Log(123552, string.Format("Sound Recorder.record - An error occurred while recording. Exception: {0}", ex.ToString()));
								MessageBoxCS.Show(mSoundRecorderUI, "An error occurred while recording", "Recording Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);                            
							}
							else
								throw;
						}
					}
					else if(mRecordMode == RecordMode.Overwrite)
					{
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug("SoundRecorder.record Recording in an unknown location record mode - overwrite. Calling record in recording system");
                        int sysrecordstart = System.Environment.TickCount;
						// Unlike the other branches, the engine's overwrite call has no catch
						// here, so its errors reach the caller.
						mRecordingSystem.overwrite(mAlias);
                        int sysrecordstop = System.Environment.TickCount;
                        if (CDPerformanceLogger.IsDebugEnabled)
                            CDPerformanceLogger.Debug(string.Format("SoundRecorder.record Recording in an unknown location record mode - overwrite. record in recording system ended. Elapsed: {0} ms", sysrecordstop - sysrecordstart));
						
					}
				}
			}
            // The total time for record(), including any stop and seek done first.
            int end = System.Environment.TickCount;
            if (CDPerformanceLogger.IsDebugEnabled)
                CDPerformanceLogger.Debug(string.Format("SoundRecorder.record ended. elapsed: {0} ms", end - start));
		}


		public void append()
		{
			// The guard relies on update() having computed mIsAppendable; otherwise the call does
			// nothing.
			if(mIsAppendable)
			{
				if(mIsPlaying)
					this.stop();

				// The end of the stream is a valid target because seekToPos accepts mStreamLength
				// itself. No segment tracking is set up for appended audio.
				seekToPos(mStreamLength);
				
				mRecordingSystem.record(mAlias);
			}
		}


		public bool save(ref long errorCode, ref string errorString)
        {

            // Both reference values are only logged here and never written.
            Logger.Log(102058, "ErrorCode: " + errorCode.ToString() + Environment.NewLine +
                             "ErrorString: " + errorString);
 

			try
			{
                // Any exception is logged and turned into a false result. On success, onSaveEvent
                // marks the file as existing.
                mRecordingSystem.save(mFilename, mAlias);
                onSaveEvent();
            }
            catch (Exception)
            {
                Logger.Log(123552, "Sound Recorder caught speech document save failed.");
				return false;
			}
			return true;
		}

		public void seekToPos(int aPos)
        {
            // Positions outside 0..mStreamLength throw ArgumentOutOfRangeException and leave the
            // state untouched.
            if (aPos >= 0 && aPos <= mStreamLength)
            {
                mPosToSeek = aPos;

                // Latches the playing state: it is set when playing, and otherwise left as it was.
                mWasPlaying = (mIsPlaying) ? mIsPlaying : mWasPlaying;

               
                mRecordingSystem.seekToPos(mPosToSeek, mAlias);
                // onStopEvent clears the play and record flags but keeps any seek direction.
                // onSeekEvent then re-reads the position and runs update().
                onStopEvent();
                onSeekEvent();
            }
            else throw new ArgumentOutOfRangeException("Position");
		}
		

		public void seekStart(SeekDirection aDirection)
		{

			// The engine's runtime class name selects the behaviour. The "mciRecordingSystem"
			// engine is stepped from here; any other engine winds itself, and the timer only
			// refreshes the position.
			if(mRecordingSystem.GetType().Name != "mciRecordingSystem")
			{
                mWasPlaying = (mIsPlaying) ? mIsPlaying : mWasPlaying;

				if(aDirection == SeekDirection.RWD)
				{
					try
					{
						mRecordingSystem.rewind(mAlias);
					}
					catch{}
				}
				else if(aDirection == SeekDirection.FWD)
				{
					try
					{
						mRecordingSystem.fastForward(mAlias);
					}
					catch{}
				}
				mSeekTimer.Start();
			}
			else
			{
                // For the mci engine a seek starts only if it is possible in that direction, as
                // last found by update(), and none is already running.
                if (mIsRwdable == true && aDirection == SeekDirection.RWD || mIsFwdable == true && aDirection == SeekDirection.FWD)
                {

                    if (mSeekDirection == SeekDirection.NOTSEEKING)
                    {
                        // Set Seek Direction to be consumed in method seekTimer_Tick called directly below
                        mSeekDirection = aDirection;

                        // Disable the onPlayEvent & onSeekEvent from being seen
                        mHoldUpdatedEvents = true;

                        // Set Position offset
                        mPositionOffset = ((int)aDirection) * mSeekChange;

                        // Set position to seek back to current for reference
                        mPosToSeek = this.mPosition;

                        // Enable the timer to cause continuous seeks
                        mSeekTimer.Start();

                        // Go to the seekTimer for an initial setting of media posistion and any other actions required.
                        seekTimer_Tick(null, null);
                    }
                }
			}
		}


		public void seekStop(SeekDirection aDirection)
		{	
			if(mRecordingSystem != null)
			{
				if(mRecordingSystem.GetType().Name != "mciRecordingSystem")
				{
					// The engine is stopped only for a real rewind or fast-forward on a dictation
					// with a file name. The final tick then picks up the position where winding
					// stopped.
					if(filename != null && filename != "")
					{
						if(aDirection == SeekDirection.RWD || aDirection == SeekDirection.FWD)
						{
							mRecordingSystem.stop(mAlias);
							mSeekTimer.Stop();
							seekTimer_Tick(null, null);							
						}
					}
					// Playback resumes only when resumePlayOnSeek is set, playback was active
					// before seeking, and the last update() found the dictation playable.
					if(resumePlayOnSeek && mWasPlaying && mIsPlayable)
					{
						recordingSystem.play(mAlias);
					}
				}
				else
				{
					// Only the stop matching the running seek ends it, so a stray stop for the
					// other direction or an idle stop is ignored.
					if(mSeekDirection == aDirection && mSeekDirection != SeekDirection.NOTSEEKING)
                    {

                        // Enable the updatied events to again be seen
                        mHoldUpdatedEvents = false;

                        // Stop timer to cause seek event to no longer be called
                        mSeekTimer.Stop();

                        // Do not do this if Acoustic Feedback and playing already
						if(mRecordingSystem.AcousticFeedback && mResumePlayOnSeek && mWasPlaying && mIsPlayable)
						{
							//just want to update the position bar on the screen. Do not actually play!
						}
						else if(mRecordingSystem.AcousticFeedback && mStreamLength!= mPosToSeek)
						{
							//Stop to update the position bar and not to Play
							stop();
							// Stopping the feedback playback can leave the engine elsewhere, so
							// the seek target is applied again. This is skipped when the target is
							// the very end of the stream.
							seekToPos(mPosToSeek);
						}

                        if (mResumePlayOnSeek && mWasPlaying && mIsPlayable == true)
						{
							play();
						}

                        // Reset values to un seeked condition
						mPosToSeek = 0;
						// From here seekStart can start a new mci seek again.
						mSeekDirection = SeekDirection.NOTSEEKING;
					}
				}
			}
		}
		

		public void toggleRecordMode()
		{
            Logger.Log(102062);
        
			// Insert switches to Overwrite only when overwriting is allowed; Overwrite always
			// switches back to Insert.
			if(mRecordMode == RecordMode.Insert && mAllowOverwritting)
				mRecordMode = RecordMode.Overwrite;
			else if(mRecordMode == RecordMode.Overwrite)
				mRecordMode = RecordMode.Insert;
		}


		public void lockDictation()
		{
			Logger.Log(102063);

			// An empty dictation cannot be locked. For a length of 12000 the lock covers 0–12000.
			// An existing lock is kept at its old length, but the change flag is still raised.
			if(mStreamLength > 0)
			{
				if(mSegmentLock == null)
					mSegmentLock = new Segment(0, mStreamLength, true);
				
				mSegmentsChanged = true;
			}
		}


		public void unlockDictation()
		{
			Logger.Log(102064);
			// Removes the whole-dictation lock, so record() no longer refuses positions inside it.
			mSegmentLock = null;
			mSegmentsChanged = true;
		}

		public void ActivateDictation(string aAlias, decimal aStatusKey, string aReportFormat)
		{
			Logger.Log(102065, "Alias: " + aAlias);

			// Handlers are attached before the engine activates, so events it raises during
			// activation already reach this recorder.
			SubscribeToEvents();
			mAlias = aAlias;
			isOpened = true;
			mRecordingSystem.ActivateDictation(mAlias, aStatusKey, aReportFormat);
			update();
		}


		public void DeactivateDictation()
		{
			Logger.Log(102066);

            UnsubscriveToEvents();

            // The alias is cleared first, so the update() below no longer polls the engine for a
            // position.
            mAlias = "";
			isOpened = false;
			mRecordingSystem.DeactivateDictation();
			ClearState();
			update();
		}


		/// <summary>
		/// Clears the activity flags and direction only; position, length and segments are kept.
		/// </summary>
		public void ClearState()
		{
			mIsPlaying = false;
			mIsRecording = false;
			mSeekDirection = SeekDirection.NOTSEEKING;
		}


		public void SubscribeToRecordAndStopEvent()
		{
			// Removing before adding keeps a handler from being attached twice when this is called
			// repeatedly. In C#, removing a delegate that is not attached does nothing, and a new
			// delegate for the same target and method counts as equal.
			mRecordingSystem.OnRecord -= new IRecordingSystem.RecordingSystemEvents(onRecordEvent);
			mRecordingSystem.OnRecord += new IRecordingSystem.RecordingSystemEvents(onRecordEvent);

			mRecordingSystem.OnStop -= new IRecordingSystem.RecordingSystemEvents(onStopEvent);
			mRecordingSystem.OnStop += new IRecordingSystem.RecordingSystemEvents(onStopEvent);
		}


		private void SubscribeToEvents()
		{
			// Detaching first makes repeated calls harmless. Both the recordingSystem setter and
			// ActivateDictation subscribe to the same engine.
			UnsubscriveToEvents();

			mRecordingSystem.OnPlay += new IRecordingSystem.RecordingSystemEvents(onPlayEvent);
			mRecordingSystem.OnOpen += new IRecordingSystem.RecordingSystemEvents(onOpenEvent);
			mRecordingSystem.OnClose += new IRecordingSystem.RecordingSystemEvents(onCloseEvent);
			mRecordingSystem.OnSeek += new IRecordingSystem.RecordingSystemEvents(onSeekEvent);
			mRecordingSystem.OnStop += new IRecordingSystem.RecordingSystemEvents(onStopEvent);
			mRecordingSystem.OnSave += new IRecordingSystem.RecordingSystemEvents(onSaveEvent);
			mRecordingSystem.OnRecord += new IRecordingSystem.RecordingSystemEvents(onRecordEvent);
			mRecordingSystem.OnLengthChange += new IRecordingSystem.RecordingSystemEvents(onLengthChangeEvent);
		}


		private void UnsubscriveToEvents()
		{
			mRecordingSystem.OnPlay -= new IRecordingSystem.RecordingSystemEvents(onPlayEvent);
			mRecordingSystem.OnOpen -= new IRecordingSystem.RecordingSystemEvents(onOpenEvent);
			mRecordingSystem.OnClose -= new IRecordingSystem.RecordingSystemEvents(onCloseEvent);
			mRecordingSystem.OnSeek -= new IRecordingSystem.RecordingSystemEvents(onSeekEvent);
			mRecordingSystem.OnStop -= new IRecordingSystem.RecordingSystemEvents(onStopEvent);
			mRecordingSystem.OnSave -= new IRecordingSystem.RecordingSystemEvents(onSaveEvent);
			mRecordingSystem.OnRecord -= new IRecordingSystem.RecordingSystemEvents(onRecordEvent);
			mRecordingSystem.OnLengthChange -= new IRecordingSystem.RecordingSystemEvents(onLengthChangeEvent);
		}

		private void initUpdateTimer(int aVal)
        {
            mUpdateTimer = new System.Windows.Forms.Timer();
            mUpdateTimer.Enabled = true;
            mUpdateTimer.Interval = aVal;
            mUpdateTimer.Tick += new EventHandler(updateTimer_Tick);
        }


		/// <summary>
		/// A System.Timers.Timer raises Elapsed on a thread-pool thread; with a control to hand, the
		/// ticks are run one after another on its UI thread. It is created stopped and started only
		/// by seekStart.
		/// </summary>
		private void initSeekTimer(int aVal)
        {
            mSeekTimer = new System.Timers.Timer();
            // Ticks are marshalled onto the UI control's thread, so they never run alongside
            // update() from the forms timer.
            mSeekTimer.SynchronizingObject = mSoundRecorderUI;
            mSeekTimer.Interval = aVal;
            mSeekTimer.Elapsed += new System.Timers.ElapsedEventHandler(seekTimer_Tick);
            mSeekTimer.Stop();
        }

		
		private void doesFileExist()
        {
            mFileExists = false;
            // An empty name counts as missing without touching the disk.
            if (mFilename.Length > 0)
            {
                System.IO.FileInfo myFileInfo = new System.IO.FileInfo(mFilename);
                if (myFileInfo.Exists)
                {
                    mFileExists = true;
                }
            }
        }


		/// <summary>
		/// Restores the per-file state to its defaults. The allow flags, mLocked, the record mode
		/// and resumePlayOnSeek are kept.
		/// </summary>
		private void reset() 
        {
            mAlias = "";
            mFilename = "";
            mStreamLength = 0;
            mPosition = 0;
            mRecordingFormat.BitsPerSample = 16;
            mRecordingFormat.SamplesPerSecond = 16000;
            mRecordingFormat.Channels = 1;
            mRecordingFormat.Format = "pcm";
            mFileExists = false;

            mIsOpened = false;
            mIsPlaying = false;
            mIsRecording = false;
            mIsRwdable = false;
            mIsFwdable = false;
            mIsPlayable = false;
            mIsRecordable = false;
            mIsAppendable = false;

            mPosToSeek = 0;
            mWasPlaying = false;
            mSeekChange = 1000;
            mPositionOffset = 0;

			mUserSegment = null;
			mSegmentLock = null;
			mSegmentsChanged = true;

            // update() raises Updated with mSegmentsChanged still true, then clears it.
            update();
        }


        private void updateTimer_Tick(object sender, System.EventArgs e)
        {
            update();
        }

		
		/// <summary>
		/// Each tick of a continuous seek. For the "mciRecordingSystem" engine it moves the seek
		/// position one step itself. Other engines wind on their own, so this only refreshes the
		/// position from them. A tick queued before the seek ended is dropped.
		/// </summary>
		private void seekTimer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
			if(mRecordingSystem.GetType().Name == "mciRecordingSystem") 
			{
                if (mSeekDirection == SeekDirection.NOTSEEKING)
                    return;
                // For example, with a length of 8000, a target of 7500 and a step of 1000, the
                // target becomes 8500 and is clamped to 8000. Clamping ensures seekToPos never
                // throws here.
                mPosToSeek += mPositionOffset;

                // position/streamlength check
                if (mPosToSeek < 0)
                {
                    mPosToSeek = 0;
                }
                else if (mPosToSeek > mStreamLength)
                {
                    mPosToSeek = mStreamLength; 
                }

                seekToPos(mPosToSeek);

                // Enable events to update the position
                // Note: This is normally done in onSeekEvent but has been disabled in onPlayEvent
                mHoldUpdatedEvents = false;
                update();
                // update() ends the seek itself at either end; the events are held again only
                // while it still runs.
                mHoldUpdatedEvents = mSeekDirection != SeekDirection.NOTSEEKING;

                // Do this only if the acoustic feedback is enabled
                if (mRecordingSystem.AcousticFeedback)
                {
                    // Play current position has been set in seekToPos
                    play();
                    // Acoustic feedback plays briefly from the new position. The following stop
                    // event clears mIsPlaying, so the short burst is not treated as real playback.
                    onStopEvent();
                }

                // If done at either end stop the seek
                if (mPosition == 0 || mPosition == mStreamLength)
                {
                    // Reaching either end ends the seek through seekStop, which also decides
                    // whether playback resumes.
                    seekStop(mSeekDirection);
                }
			
			} 
			else 
			{
                // The engine winds by itself, so a tick only re-reads its position.
                onSeekEvent();
			}
        }


        public void update()
        {

            if (mIsRecording)
            {
				// While recording, Insert mode takes new values only when the length has grown.
				// Overwrite mode follows the position while it is still inside the old audio, and
				// follows the length once past the end.
				int thePosition = mRecordingSystem.getStreamPosition(mAlias);
				int theStreamLength = mRecordingSystem.getStreamLength(mAlias);

				if(recordMode == RecordMode.Insert)
				{
					if(streamLength != theStreamLength)
					{
						position = thePosition;
						streamLength = theStreamLength;
					}
				}
				else if(recordMode == RecordMode.Overwrite)
				{
					if(position < streamLength)
						position = thePosition;
					else
					{
						if(streamLength != theStreamLength)
						{
							position = thePosition;
							streamLength = theStreamLength;
						}
					}
				}
            }
            else if ((mIsPlaying || mPosChanged) && mAlias != null && mAlias != "" )
            {
                // Polled while playing, or once after a seek. The alias check keeps this from
                // running after deactivation.
                position = mRecordingSystem.getStreamPosition(mAlias);
                streamLength = mRecordingSystem.getStreamLength(mAlias);

                if (position == 0 || position == streamLength)
                {
                    // Hitting either end while a timed seek is running ends that seek. Playback is
                    // remembered as active so seekStop can resume it.
                    if (mSeekTimer.Enabled && mIsPlaying)
                    {
                        mWasPlaying = true;
                        mIsPlaying = false;
                    }
                
                    if (mSeekTimer.Enabled)
                    {
                        mSeekTimer.Stop();
                        seekStop(mSeekDirection);
                    }
                }

                mPosChanged = false;
            }
            
            // Reaching the end stops playback. With resume-on-seek set, it is also latched as
            // having been playing.
            if (mPosition == mStreamLength && mResumePlayOnSeek && mIsPlaying)
            {
                mWasPlaying = true;
                mIsPlaying = false;
            }
            else if (mPosition == mStreamLength)
                mIsPlaying = false;

            // Segments are adjusted before the flags are derived and before listeners are told.
            updateSegments();
         
            // Set rewindable
            mIsRwdable = (position > 0 && mIsRecording == false) ? true : false;

            // Set playable
            mIsPlayable = ((streamLength > 0 && position <= streamLength) && (mIsRecording == false && mIsOpened == true)) ? true : false;

            // Set recordable and appendable
            mIsRecordable = (mIsOpened == true && mAllowRecording == true && mLocked == false) ? true : false;
            mIsAppendable = (mIsRecordable == true && mAllowAppending == true) ? true : false;

            // Set fast-forwardable
            mIsFwdable = (position >= 0 && position < streamLength && mIsRecording == false) ? true : false;

            // Listeners run before mSegmentsChanged is cleared, so they can still see that
            // segments changed.
            if (!mHoldUpdatedEvents)
                if (Updated != null)
                    Updated(this, 1);

			mSegmentsChanged = false;
        }


		private void updateSegments()
		{
			// Segments move only while recording with insert tracking set by record().
			if(mIsRecording)
			{
				if(mIsInsertingBeforeSegment)
				{
					// An end of 0 means the temporary segment has not been updated yet. For
					// example, a segment starting at 3000 first gets end 3000, and a later
					// position of 3400 moves the user segment 400 later.
					if(mTempSegment.end == 0)
						mTempSegment.end = mTempSegment.start;

					int offset = mPosition - mTempSegment.end;
					mTempSegment.end = mPosition;
					mUserSegment.end += offset;
					mUserSegment.start += offset;
				}

				if(mIsInsertingIntoSegment)
				{
					// The same tracking as above, but only the end grows, because the audio is
					// inside the segment.
					if(mTempSegment.end == 0)
						mTempSegment.end = mTempSegment.start;

					int offset = mPosition - mTempSegment.end;
					mTempSegment.end = mPosition;
					mUserSegment.end += offset;
				}
			}
		}
		

    private void onPlayEvent()
		{
        // Any playback takes recording out of standby, so recordMode can no longer be changed
        // until standby is set again.
        mIsPlaying = true;
        mIsRecordInStandBy = false;
		}


  	private void onRecordEvent()
		{
			mIsRecording = true;
			mIsRecordInStandBy = false;
		}


    	private void onStopEvent()
		{
			// A held rewind or fast-forward goes on through the stop of each step; seekStop ends it.
			SeekDirection seeking = mSeekDirection;
			ClearState();
			mSeekDirection = seeking;
		}


	    private void onSeekEvent()
		{
            position = mRecordingSystem.getStreamPosition(mAlias);
            // Makes the next update() poll the engine once even when nothing is playing.
            mPosChanged = true;
            mIsPlayable = true;
			mIsRecordInStandBy = false;

			// This would normally update everthing via course of events but due to an optimization it does not
			// It is perfomed on seekstop or other play event that is NOT disabled
			update();
		}


    private void onLengthChangeEvent()
    {
		// Keeps the length current between polls when the engine reports a change.
		streamLength = mRecordingSystem.getStreamLength(mAlias);
    }

		private void onOpenEvent()
        {
            Logger.Log(102071);

            // Called directly by open() as well as through the engine's OnOpen, so the state is
            // set even if the engine raises no event.
            isOpened = true;

            streamLength = mRecordingSystem.getStreamLength(mAlias);
            position = mRecordingSystem.getStreamPosition(mAlias);
        }

		private void onCloseEvent()
        {
            isOpened = false;
            // reset() also calls update(), so listeners see the cleared state straight away.
            reset();
        }


		private void onSaveEvent()
        {
            Logger.Log(102072);

            // Should always be set to true onSave because onOpen is getting called when only record() was called
            // with a new file when record system is MCI since we need to stop, close, open to set record format.
            // Issue happens after adding or exploring another provider.
            mFileExists = true;
        }


        public void Dispose()
        {
            mUpdateTimer.Stop();
            mUpdateTimer.Dispose();
            // The seek timer exists only once an engine has been assigned.
            if(mSeekTimer != null)
            {
                mSeekTimer.Stop();
                mSeekTimer.Dispose();
            }
        }


        public void deactivate()
        {
            // Stops polling without disposing, so activate() can resume it. open() calls
            // activate() after every open.
            mUpdateTimer.Stop();
        }

        public void activate()
        {
            mUpdateTimer.Start();
        }
    }
}

/*
 * Wraps one SoundRecorder in a WinForms panel of transport buttons, a segment track bar and time
 * labels. Button and track-bar handlers forward each action to the recorder. The recorder's
 * Updated event drives onUpdatedAction, which reads the recorder's state and recomputes every
 * button's Enabled flag, the microphone border colour, the record-mode image, the track-bar range
 * and segments, and the time labels, and it mirrors the same flags to an optional remote. Load
 * subscribes that handler, and setting SoundRecorderRemote subscribes it again. Play and record
 * act as click-to-start or press-and-hold depending on stopOnPlayReleased and stopOnRecReleased.
 */
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.Logging;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Properties;
using Velneto.RISr2.velvoNor.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RISr2.DictationControl
{
	/// <summary>
	/// Summary description for SoundRecorderUI.
	/// </summary>
	public class SoundRecorderUI : System.Windows.Forms.UserControl, IComponents
	{
		#region Members
		private System.Windows.Forms.Button btnRwdStart;
		private System.Windows.Forms.Button btnRwd;
		private System.Windows.Forms.Button btnPlay;
		private System.Windows.Forms.Button btnFwd;
		private System.Windows.Forms.Button btnFwdEnd;
		private System.Windows.Forms.Button btnRec;
		private System.Windows.Forms.Button btnAppend;
		private System.Windows.Forms.Label lblTimePos;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtFilename;
		private System.Windows.Forms.TextBox txtAlias;
		private System.Windows.Forms.TextBox txtPosition;
		private System.Windows.Forms.TextBox txtLenght;
		private System.Windows.Forms.CheckBox chkIsOpened;
		private System.Windows.Forms.CheckBox chkIsPlaying;
		private System.Windows.Forms.CheckBox chkIsRecording;
		private System.Windows.Forms.CheckBox chkFileExists;
		private System.Windows.Forms.GroupBox grpDebug;
		private System.Windows.Forms.Label lblTimeLength;
		private System.Windows.Forms.CheckBox chkIsAppendable;
		private System.Windows.Forms.CheckBox chkIsRecordable;
		private System.Windows.Forms.TextBox txtChannels;
		private System.Windows.Forms.TextBox txtSamplerate;
		private System.Windows.Forms.TextBox txtBitrate;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkIsFwdable;
		private System.Windows.Forms.CheckBox chkIsRwdable;
		private System.Windows.Forms.CheckBox chkIsPlayable;
		private System.Windows.Forms.Button btnRecordMode;
		private System.Windows.Forms.Button btnMarkSegmentStart;
		private System.Windows.Forms.Button btnMarkSegmentEnd;
		/// <summary>
		/// Its two-slot segments array holds the recorder's segmentLock in slot 0 and its
		/// userSegment in slot 1, and both are copied in on every update.
		/// </summary>
		private SegmentBar trckBar;
		private Label lblPosition;
		private Label lblLength;
		private GroupBox grpDictationControl;
		private Panel pnlInner;
		private Panel pnlOuter;
		private ToolTip toolTip1;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripButton toolStripButton3;
		private ToolStripButton toolStripButton4;
		private ToolStripButton toolStripButton5;
		private ToolStripButton toolStripButton6;
		private ToolStripButton toolStripButton7;
		private System.ComponentModel.IContainer components = null;
		private SoundRecorderRemote _RemoteControl;
		private SoundRecorder _SoundRecorder;
		/// <summary>
		/// Starts true to match the track bar's initial visibility, so the first real change in
		/// ShowTrackbar moves the labels the right way.
		/// </summary>
		private bool _ShowTrackbar = true;
		private bool _IsDebugMode = false;
		/// <summary>
		/// When true, Play runs only while the mouse button is held: MouseDown starts playback,
		/// MouseUp stops it, and Click is ignored.
		/// </summary>
		private bool _StopOnPlayReleased = false;
		/// <summary>
		/// Same press-and-hold switch for Record.
		/// </summary>
		private bool _StopOnRecReleased = false;
		/// <summary>
		/// Recomputed on each update; false while the track-bar value lies inside the locked
		/// segment. For example, with a lock of 1000..5000, positions 1000 through 5000 give false
		/// (999 &lt; v &lt; 5001), and 5001 gives true.
		/// </summary>
		private bool _AllowSegments = true;
        /// <summary>
        /// The record mode whose image is on btnRecordMode, compared on each update so the image is
        /// reloaded only when the mode changes.
        /// </summary>
        private RecordMode _LastRecordMode;
		/// <summary>
		/// Only stored here; the panel displays the recorder's own recordMode instead.
		/// </summary>
		private RecordMode _RecordMode;
		#endregion Members
		#region Constructors

		public SoundRecorderUI()
		{
            // Marks the start of construction in the log; dictControl_Load logs the matching end.
            Logger.Log(102028, "Load Start: " + DateTime.Now.TimeOfDay);

            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // Skips the user-preference lookup when the control is hosted in the designer.
            if (!DesignTime.Check)
            {
                if (UserPreferenceContainer.getInstance().DefaultToRecModeOvr)
                    this.RecordMode = RecordMode.Overwrite;
                else
                    this.RecordMode = RecordMode.Insert;
            }

            // Make sure default object is created
            _SoundRecorder = new SoundRecorder(this);

			// Runs after InitializeComponent has set the default label text, which is the input to
			// the translation.
			lblLength.Text = GUIIntercept.ApplyTranslation(lblLength.Text);
			lblPosition.Text = GUIIntercept.ApplyTranslation(lblPosition.Text);
		}
		#endregion

		#region Properties

		/// <summary>
		/// The only recorder this control uses, created in the constructor and never replaced.
		/// </summary>
		public SoundRecorder SoundRecorder
		{
			get { return this._SoundRecorder; }
		}
		/// <summary>
		/// Assigning a remote, or null, keeps onUpdatedAction subscribed once to the recorder's
		/// Updated event, as Load does, since the panel itself refreshes from it too.
		/// </summary>
		public SoundRecorderRemote SoundRecorderRemote
		{
			set {
				EventHelper.UnRegisterEvent(_SoundRecorder, "Updated", new SoundRecorder.UpdateEventHandler(onUpdatedAction));
				_RemoteControl = value;
				EventHelper.RegisterEvent(_SoundRecorder, "Updated", new SoundRecorder.UpdateEventHandler(onUpdatedAction));
			}
			get { return _RemoteControl; }
		}
		/// <summary>
		/// Setter only. An unchanged value does nothing, which keeps the label offsets from adding
		/// up. Showing moves the four time labels 22 pixels down and hiding moves them up, so from
		/// y 66 they go to 44 when hidden and back to 66 when shown again.
		/// </summary>
		public bool ShowTrackbar
		{
			set{
				if (_ShowTrackbar != value)
				{
					trckBar.Visible = (_ShowTrackbar = value);
					if (trckBar.Visible)
					{
						lblTimeLength.Location = new System.Drawing.Point(lblTimeLength.Location.X, lblTimeLength.Location.Y + 22);
						lblLength.Location = new System.Drawing.Point(lblLength.Location.X, lblLength.Location.Y + 22);
						lblTimePos.Location = new System.Drawing.Point(lblTimePos.Location.X, lblTimePos.Location.Y + 22);
						lblPosition.Location = new System.Drawing.Point(lblPosition.Location.X, lblPosition.Location.Y + 22);
					}
					else
					{
						lblTimeLength.Location = new System.Drawing.Point(lblTimeLength.Location.X, lblTimeLength.Location.Y - 22);
						lblLength.Location = new System.Drawing.Point(lblLength.Location.X, lblLength.Location.Y - 22);
						lblTimePos.Location = new System.Drawing.Point(lblTimePos.Location.X, lblTimePos.Location.Y - 22);
						lblPosition.Location = new System.Drawing.Point(lblPosition.Location.X, lblPosition.Location.Y - 22);
					}
				}
			}
		}
		public RecordMode RecordMode
		{
			get { return _RecordMode; }
			set { _RecordMode = value; }
		}
		public Boolean stopOnPlayReleased
		{
			get { return _StopOnPlayReleased; }
			set { _StopOnPlayReleased = value; }
		}
		public Boolean stopOnRecReleased
		{
			get { return _StopOnRecReleased; }
			set { _StopOnRecReleased = value; }
		}
		/// <summary>
		/// pnlOuter is 274 x 84 with pnlInner 266 x 76 at (4, 4), so this colour shows as a 4-pixel
		/// ring around the controls.
		/// </summary>
		public System.Drawing.Color mikeStatusColor
		{
			get
			{
				return pnlOuter.BackColor;
			}
			set
			{
				pnlOuter.BackColor = value;
			}
		}
		/// <summary>
		/// The getter reads only the track bar. onUpdatedAction uses this colour as the idle ring
		/// colour, so the ring blends in when not recording.
		/// </summary>
		public System.Drawing.Color backColorPLUS
		{
			get { return trckBar.BackColor; }
			set
			{
				trckBar.BackColor = value;
				grpDictationControl.BackColor = value;

                this.BackColor = value;
			}
		}
		#endregion Properties

		#region Event handlers
		/// <summary>
		/// In hold mode, Click follows MouseUp, so starting playback here would restart it right
		/// after the release stopped it.
		/// </summary>
		internal void btnPlay_Click(object sender, System.EventArgs e)
		{
			Logger.Log(102030);
			if(!_StopOnPlayReleased)
				_SoundRecorder.play();
		}
		internal void btnPlay_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_StopOnPlayReleased)
				_SoundRecorder.play();
		}
		internal void btnPlay_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_StopOnPlayReleased)
				_SoundRecorder.stop();
		}
		internal void btnStop_Click(object sender, System.EventArgs e)
		{
			Logger.Log(102031);
			_SoundRecorder.stop();
		}
		/// <summary>
		/// Seeks to 0 and then stops, so pressing it while playing leaves the recorder stopped at
		/// the start.
		/// </summary>
		internal void btnRwdStart_Click(object sender, System.EventArgs e)
		{
			Logger.Log(102032);
			_SoundRecorder.seekToPos(0);
			_SoundRecorder.stop();
		}
		/// <summary>
		/// Seeks to streamLength, the last position, and stops there.
		/// </summary>
		internal void btnFwdEnd_Click(object sender, System.EventArgs e)
		{
			Logger.Log(102033);
			_SoundRecorder.seekToPos(_SoundRecorder.streamLength);
			_SoundRecorder.stop();
		}
		internal void btnRec_Click(object sender, System.EventArgs e)
		{
			Logger.Log(102034);
			if (!_StopOnRecReleased)
			{
				_SoundRecorder.record();
			}
		}
		internal void btnRec_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_StopOnRecReleased)
			{
				_SoundRecorder.record();
			}
		}
		internal void btnRec_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_StopOnRecReleased)
			{
				_SoundRecorder.stop();
			}
		}
		private void btnAppend_Click(object sender, System.EventArgs e)
		{
			Logger.Log(102035);
			_SoundRecorder.append();
		}
		/// <summary>
		/// Seeking runs from press to release; the matching MouseUp handler ends it.
		/// </summary>
		internal void btnFwd_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_SoundRecorder.seekStart(SeekDirection.FWD);
		}
		internal void btnFwd_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_SoundRecorder.seekStop(SeekDirection.FWD);
		}
		internal void btnRwd_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_SoundRecorder.seekStart(SeekDirection.RWD);
		}
		internal void btnRwd_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_SoundRecorder.seekStop(SeekDirection.RWD);
		}
		/// <summary>
		/// Resumes playback after a mouse drag only if the recorder was playing before and its
		/// resumePlayOnSeek option allows it. The KeyUp handler does the same for keyboard moves.
		/// </summary>
		internal void trckBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_SoundRecorder.wasPlaying && this.SoundRecorder.resumePlayOnSeek)
				_SoundRecorder.play();
		}
		internal void trckBar_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (_SoundRecorder.wasPlaying && this.SoundRecorder.resumePlayOnSeek)
				_SoundRecorder.play();
		}
		/// <summary>
		/// A drag while recording clears the flag and stops the recorder before the seek.
		/// </summary>
		internal void trckBar_Scroll(object sender, System.EventArgs e)
		{
			Logger.Log(102036);
			if(this.SoundRecorder.isRecording)
			{
				this.SoundRecorder.isRecording = false;
				this.SoundRecorder.stop();
			}
			_SoundRecorder.seekToPos(trckBar.Value);
		}
        /// <summary>
        /// Removing the handler before adding it keeps a single subscription if Load runs again or
        /// the remote setter has already subscribed it.
        /// </summary>
        private void dictControl_Load(object sender, System.EventArgs e)
		{
            _SoundRecorder.Updated -= onUpdatedAction;
            _SoundRecorder.Updated += onUpdatedAction;

            foreach (Control ctl in grpDictationControl.Controls)
            {
                // Bitmap.MakeTransparent() with no colour makes the image's lower-left pixel
                // colour transparent.
                if (ctl is Button && ((Button)ctl).Image != null)
                    ((Bitmap)((Button)ctl).Image).MakeTransparent();
            }

            #region Tool tip bindings
            // Delays are in milliseconds.
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.ReshowDelay = 500;
            this.toolTip1.ShowAlways = true;

            this.toolTip1.SetToolTip(this.btnRwdStart, "Move to start");
            this.toolTip1.SetToolTip(this.btnRwd, "Rewind");
            this.toolTip1.SetToolTip(this.btnPlay, "Play");
            this.toolTip1.SetToolTip(this.btnStop, "Stop");
            this.toolTip1.SetToolTip(this.btnFwd, "Fast Forward");
            this.toolTip1.SetToolTip(this.btnFwdEnd, "Move to End");
            this.toolTip1.SetToolTip(this.btnRec, "Record");
            this.toolTip1.SetToolTip(this.btnRecordMode, "Toggle Insert/Overwrite");
            this.toolTip1.SetToolTip(this.btnAppend, "Append to End");
            this.toolTip1.SetToolTip(this.btnMarkSegmentStart, "Start Segment");
            this.toolTip1.SetToolTip(this.btnMarkSegmentEnd, "End Segment");
            #endregion

            Logger.Log(102029, "Load End: " + DateTime.Now.TimeOfDay);
        }

		/// <summary>
		/// Rejects any start before the locked segment's end, creates userSegment on first use, and
		/// sets segmentChanged so the next update repaints the bar.
		/// </summary>
		private void btnMarkSegmentStart_Click(object sender, EventArgs e)
		{
			Logger.Log(102037);
			if (_AllowSegments)
			{
				if ((_SoundRecorder.segmentLock != null) && (trckBar.Value < _SoundRecorder.segmentLock.end))
				{
					MessageBoxCS.Show(this, "You can't overlap segments", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (_SoundRecorder.userSegment == null) _SoundRecorder.userSegment = new Segment();
				_SoundRecorder.userSegment.start = trckBar.Value;
				_SoundRecorder.segmentChanged = true;
			}
		}
		/// <summary>
		/// If a lock exists and no start was marked (start still 0), the start snaps to the lock's
		/// end. For example, with a lock ending at 5000 and an end marked at 8000, the user segment
		/// becomes 5000..8000.
		/// </summary>
		private void btnMarkSegmentEnd_Click(object sender, EventArgs e)
		{
			Logger.Log(102038);
			if (_AllowSegments)
			{
				if ((_SoundRecorder.segmentLock != null) && (trckBar.Value < _SoundRecorder.segmentLock.end))
				{
					MessageBoxCS.Show(this, "You can't overlap segments", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (_SoundRecorder.userSegment == null) _SoundRecorder.userSegment = new Segment();
				_SoundRecorder.userSegment.end = trckBar.Value;
				if ((this.SoundRecorder.segmentLock != null) && (this.SoundRecorder.userSegment.start == 0))
					_SoundRecorder.userSegment.start = this.SoundRecorder.segmentLock.end;
				_SoundRecorder.segmentChanged = true;
			}
		}
		/// <summary>
		/// The sender is the clicked Segment. Playback resumes through btnPlay_Click, which does
		/// nothing in hold mode.
		/// </summary>
		private void trckBar_OnSegment_Clicked(object sender, EventArgs e)
		{
			Logger.Log(102039);
			_SoundRecorder.seekToPos(((Segment)sender).start);
			if (_SoundRecorder.wasPlaying)
				btnPlay_Click(sender, e);
		}
		private void trckBar_OnSegmentSecondHalf_Clicked(object sender, EventArgs e)
		{
			Logger.Log(102040);
			_SoundRecorder.seekToPos(((Segment)sender).end);
			if (_SoundRecorder.wasPlaying)
				btnPlay_Click(sender, e);
		}
		/// <summary>
		/// Clears the user segment; slot 1 of the bar picks this up on the next update.
		/// </summary>
		private void trckBar_OnSegment_RightClicked(object sender, EventArgs e)
		{
			Logger.Log(102041);
			this.SoundRecorder.userSegment = null;
		}
		/// <summary>
		/// Keeps the recorder's position on the bar value while a segment edge is dragged.
		/// </summary>
		private void trckBar_OnSegment_Resize(object sender, EventArgs e)
		{
			Logger.Log(102042);
			this.SoundRecorder.seekToPos(trckBar.Value);
		}
		private void trckBar_OnSegment_AfterResize(object sender, EventArgs e)
		{
			if (_SoundRecorder.wasPlaying && this.SoundRecorder.resumePlayOnSeek)
			{
				this.SoundRecorder.play();
			}
		}
		private void trckBar_OnSegment_BeforeResize(object sender, EventArgs e)
		{
		}
		private void btnRecordMode_Click(object sender, System.EventArgs e)
		{
			Logger.Log(102043);
			_SoundRecorder.toggleRecordMode();
		}
		/// <summary>
		/// The recorder can raise Updated off the UI thread. BeginInvoke queues the same call with
		/// the same arguments on the UI thread without blocking the caller, and the else branch
		/// does all control access.
		/// </summary>
		private void onUpdatedAction(object sender, int e)
		{
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SoundRecorder.UpdateEventHandler(onUpdatedAction), new[] { sender, e });
            }
            else
            {
                // These flags are kept so the remote receives exactly the states applied to this
                // panel's buttons.
                bool playEnabled;
                bool recEnabled;
                bool rwdEnabled;
                bool fwdEnabled;

                // Playing
                if (_StopOnPlayReleased)
				{
					// In hold mode Play stays enabled while playing, because it must keep
					// receiving the mouse release that stops playback.
					playEnabled = btnPlay.Enabled = _SoundRecorder.isPlayable;
				}
				else
				{
					playEnabled = btnPlay.Enabled = _SoundRecorder.isPlayable && !_SoundRecorder.isPlaying;
				}
				// Recording
				if (_StopOnRecReleased)
				{
					// Same rule for Record: enabled while recording in hold mode, disabled while
					// recording in click mode.
					recEnabled = btnRec.Enabled = _SoundRecorder.isRecordable;
				}
				else
				{
					recEnabled = btnRec.Enabled = _SoundRecorder.isRecordable && !_SoundRecorder.isRecording;
				}
				// Segments and Selections
				_AllowSegments = !((_SoundRecorder.segmentLock != null) && (_SoundRecorder.segmentLock.start - 1 < trckBar.Value) && (trckBar.Value < _SoundRecorder.segmentLock.end + 1));
				// Stop
				bool stopEnabled = btnStop.Enabled = (_SoundRecorder.isPlaying || _SoundRecorder.isRecording);
				// One flag drives both rewind buttons, and the next line does the same for both
				// forward buttons.
				rwdEnabled = btnRwd.Enabled = btnRwdStart.Enabled = _SoundRecorder.isRwdable;
				fwdEnabled = btnFwd.Enabled = btnFwdEnd.Enabled = _SoundRecorder.isFwdable;
				// Append
				btnAppend.Enabled = _SoundRecorder.isAppendable && !_SoundRecorder.isRecording;
				// Record Mode
				btnRecordMode.Enabled = _SoundRecorder.isRecordable && !_SoundRecorder.isRecording;
				// Segments
				btnMarkSegmentStart.Enabled = (_SoundRecorder.streamLength > 0) && _AllowSegments;
				// Marking needs a non-empty stream and a position outside the locked segment.
				btnMarkSegmentEnd.Enabled = (_SoundRecorder.streamLength > 0) && _AllowSegments;
				// The mike status light
				if (_SoundRecorder.isRecording)
				{
					// Insert recording shows a green ring and overwrite recording a red one.
					if (_SoundRecorder.recordMode == RecordMode.Insert)
						mikeStatusColor = Color.LimeGreen;
					else
						mikeStatusColor = Color.Red;
				}
				else
				{
					mikeStatusColor = backColorPLUS;
				}
				// The record mode image
				if (_LastRecordMode != _SoundRecorder.recordMode)
				{
					// btnRecordMode_Click only asks the recorder to toggle; the image follows here
					// once the recorder reports the new mode.
					if (_SoundRecorder.recordMode == RecordMode.Insert)
					{
						btnRecordMode.Image = Resources.recINS;
						((Bitmap)btnRecordMode.Image).MakeTransparent();
					}
					else
					{
						btnRecordMode.Image = Resources.recOVR;
						((Bitmap)btnRecordMode.Image).MakeTransparent();
					}
					_LastRecordMode = _SoundRecorder.recordMode;
				}

				// Time positions
				try
				{
					// Make sure the future values are not out of data
					trckBar.Maximum = _SoundRecorder.streamLength;
					// Maximum is set before Value, and Value is clamped to 0..Maximum, because a
					// TrackBar throws when Value falls outside its range. For example, position
					// 12000 with length 10000 puts the bar at 10000.
					trckBar.Enabled = _SoundRecorder.streamLength > 0;
					if (_SoundRecorder.streamLength == 0)
						trckBar.Value = 0;
					else if (_SoundRecorder.position > trckBar.Maximum)
						trckBar.Value = trckBar.Maximum;
					else if (_SoundRecorder.position < 0)
						trckBar.Value = 0;
					else
						trckBar.Value = _SoundRecorder.position;
				}
                finally {}
				// Both slots can be null, for example after a right-click clears the user segment.
				trckBar.segments[0] = _SoundRecorder.segmentLock;
				trckBar.segments[1] = _SoundRecorder.userSegment;
				// Repaints only after a segment was marked, then clears the flag so later updates
				// skip the redraw.
				if (this.SoundRecorder.segmentChanged)
				{
					trckBar.Invalidate(true);
					this.SoundRecorder.segmentChanged = false;
				}

				// Unlike the bar, these use the raw length and position without clamping.
				lblTimeLength.Text = PosToTime(_SoundRecorder.streamLength);
				lblTimePos.Text = PosToTime(_SoundRecorder.position);

				// Only called when a remote has been assigned.
				if (this.SoundRecorderRemote != null)
					this.SoundRecorderRemote.RefreshRemote(rwdEnabled, playEnabled, stopEnabled, fwdEnabled, recEnabled, _SoundRecorder.isRecording, _SoundRecorder.position, _SoundRecorder.streamLength, _SoundRecorder.recordMode);
			}
		}

		/// <summary>
		/// Turns a millisecond position into "mm:ss.cc" text for the position and length labels,
		/// with "hh:" in front from one hour on.
		/// </summary>
		internal static string PosToTime(int aPos)
		{
			string _Result = "";
			string _Hours = "";
			string _Minutes = "";
			string _Seconds = "";
			string _CentiSeconds = "";
			int _Temp = 0;

			// Each step takes the whole units and keeps the remainder, and fractions of a
			// centisecond are dropped, not rounded. For example, 3723456 gives hours 1, then
			// 123456 gives minutes 02, then 3456 gives seconds 03, then 456 gives centiseconds 45,
			// for "01:02:03.45".
			_Temp = aPos / 3600000;
			_Hours = (_Temp >= 10) ? _Temp.ToString() : "0" + _Temp.ToString();
			aPos = aPos % 3600000;
			_Temp = aPos / 60000;
			_Minutes = (_Temp >= 10 ) ? _Temp.ToString() : "0" + _Temp.ToString();
			aPos = aPos % 60000;
			_Temp = aPos / 1000;
			_Seconds = (_Temp >= 10 ) ? _Temp.ToString() : "0" + _Temp.ToString();
			aPos = aPos % 1000;
			_Temp = aPos / 10;
			_CentiSeconds = (_Temp >= 10) ? _Temp.ToString() : "0" + _Temp.ToString();

			_Result = _Minutes + ":" + _Seconds + "." + _CentiSeconds;
			// Below one hour the hours part is left off, so 3599999 shows as "59:59.99".
			if (_Hours != "00")
				_Result = _Hours + ":" + _Result;

			return _Result;
		}
		#endregion Event handlers
		#region Methods
        /// <summary>
        /// The recorder is disposed here because this control created it. The designer container is
        /// disposed only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (_SoundRecorder != null)
            {
                _SoundRecorder.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Methods
        #region Component Designer generated code
        #region InitializeComponent
        /// <summary>
        /// Designer layout. It creates the two-slot segments array that onUpdatedAction fills,
        /// hides the debug group and the tool strip, and sets the track bar's small and large steps
        /// to 100 and 1000 in the same millisecond units that PosToTime formats.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.lblTimePos = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtFilename = new System.Windows.Forms.TextBox();
			this.txtAlias = new System.Windows.Forms.TextBox();
			this.txtPosition = new System.Windows.Forms.TextBox();
			this.txtLenght = new System.Windows.Forms.TextBox();
			this.chkIsOpened = new System.Windows.Forms.CheckBox();
			this.chkIsPlaying = new System.Windows.Forms.CheckBox();
			this.chkIsRecording = new System.Windows.Forms.CheckBox();
			this.chkFileExists = new System.Windows.Forms.CheckBox();
			this.grpDebug = new System.Windows.Forms.GroupBox();
			this.chkIsAppendable = new System.Windows.Forms.CheckBox();
			this.chkIsPlayable = new System.Windows.Forms.CheckBox();
			this.chkIsRecordable = new System.Windows.Forms.CheckBox();
			this.chkIsFwdable = new System.Windows.Forms.CheckBox();
			this.chkIsRwdable = new System.Windows.Forms.CheckBox();
			this.txtChannels = new System.Windows.Forms.TextBox();
			this.txtSamplerate = new System.Windows.Forms.TextBox();
			this.txtBitrate = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblTimeLength = new System.Windows.Forms.Label();
			this.lblPosition = new System.Windows.Forms.Label();
			this.lblLength = new System.Windows.Forms.Label();
			this.grpDictationControl = new System.Windows.Forms.GroupBox();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnRwdStart = new System.Windows.Forms.Button();
			this.btnMarkSegmentEnd = new System.Windows.Forms.Button();
			this.btnRwd = new System.Windows.Forms.Button();
			this.btnMarkSegmentStart = new System.Windows.Forms.Button();
			this.btnPlay = new System.Windows.Forms.Button();
			this.btnFwd = new System.Windows.Forms.Button();
			this.btnFwdEnd = new System.Windows.Forms.Button();
			this.btnRec = new System.Windows.Forms.Button();
			this.btnRecordMode = new System.Windows.Forms.Button();
			this.btnAppend = new System.Windows.Forms.Button();
			this.pnlInner = new System.Windows.Forms.Panel();
			this.pnlOuter = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
			this.trckBar = new SegmentBar();
			this.grpDebug.SuspendLayout();
			this.grpDictationControl.SuspendLayout();
			this.pnlInner.SuspendLayout();
			this.pnlOuter.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trckBar)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTimePos
			// 
			this.lblTimePos.Location = new System.Drawing.Point(70, 66);
			this.lblTimePos.Name = "lblTimePos";
			this.lblTimePos.Size = new System.Drawing.Size(49, 13);
			this.lblTimePos.TabIndex = 8;
			this.lblTimePos.Text = "00:00.00";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(11, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 27;
			this.label2.Text = "Filename :";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(291, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 28;
			this.label3.Text = "Alias :";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 118);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 13);
			this.label4.TabIndex = 29;
			this.label4.Text = "Position :";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(127, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(46, 13);
			this.label5.TabIndex = 30;
			this.label5.Text = "Lenght :";
			// 
			// txtFilename
			// 
			this.txtFilename.Enabled = false;
			this.txtFilename.Location = new System.Drawing.Point(14, 32);
			this.txtFilename.Name = "txtFilename";
			this.txtFilename.Size = new System.Drawing.Size(272, 20);
			this.txtFilename.TabIndex = 31;
			// 
			// txtAlias
			// 
			this.txtAlias.Enabled = false;
			this.txtAlias.Location = new System.Drawing.Point(294, 32);
			this.txtAlias.Name = "txtAlias";
			this.txtAlias.Size = new System.Drawing.Size(100, 20);
			this.txtAlias.TabIndex = 32;
			// 
			// txtPosition
			// 
			this.txtPosition.Enabled = false;
			this.txtPosition.Location = new System.Drawing.Point(14, 134);
			this.txtPosition.Name = "txtPosition";
			this.txtPosition.Size = new System.Drawing.Size(100, 20);
			this.txtPosition.TabIndex = 33;
			// 
			// txtLenght
			// 
			this.txtLenght.Enabled = false;
			this.txtLenght.Location = new System.Drawing.Point(130, 134);
			this.txtLenght.Name = "txtLenght";
			this.txtLenght.Size = new System.Drawing.Size(100, 20);
			this.txtLenght.TabIndex = 34;
			// 
			// chkIsOpened
			// 
			this.chkIsOpened.AutoSize = true;
			this.chkIsOpened.Enabled = false;
			this.chkIsOpened.Location = new System.Drawing.Point(164, 58);
			this.chkIsOpened.Name = "chkIsOpened";
			this.chkIsOpened.Size = new System.Drawing.Size(72, 17);
			this.chkIsOpened.TabIndex = 35;
			this.chkIsOpened.Text = "IsOpened";
			this.chkIsOpened.UseVisualStyleBackColor = true;
			// 
			// chkIsPlaying
			// 
			this.chkIsPlaying.AutoSize = true;
			this.chkIsPlaying.Enabled = false;
			this.chkIsPlaying.Location = new System.Drawing.Point(14, 160);
			this.chkIsPlaying.Name = "chkIsPlaying";
			this.chkIsPlaying.Size = new System.Drawing.Size(68, 17);
			this.chkIsPlaying.TabIndex = 37;
			this.chkIsPlaying.Text = "IsPlaying";
			this.chkIsPlaying.UseVisualStyleBackColor = true;
			// 
			// chkIsRecording
			// 
			this.chkIsRecording.AutoSize = true;
			this.chkIsRecording.Enabled = false;
			this.chkIsRecording.Location = new System.Drawing.Point(108, 160);
			this.chkIsRecording.Name = "chkIsRecording";
			this.chkIsRecording.Size = new System.Drawing.Size(83, 17);
			this.chkIsRecording.TabIndex = 37;
			this.chkIsRecording.Text = "IsRecording";
			this.chkIsRecording.UseVisualStyleBackColor = true;
			// 
			// chkFileExists
			// 
			this.chkFileExists.AutoSize = true;
			this.chkFileExists.Enabled = false;
			this.chkFileExists.Location = new System.Drawing.Point(14, 58);
			this.chkFileExists.Name = "chkFileExists";
			this.chkFileExists.Size = new System.Drawing.Size(69, 17);
			this.chkFileExists.TabIndex = 38;
			this.chkFileExists.Text = "FileExists";
			this.chkFileExists.UseVisualStyleBackColor = true;
			// 
			// grpDebug
			// 
			this.grpDebug.Controls.Add(this.chkFileExists);
			this.grpDebug.Controls.Add(this.chkIsAppendable);
			this.grpDebug.Controls.Add(this.chkIsPlayable);
			this.grpDebug.Controls.Add(this.chkIsRecordable);
			this.grpDebug.Controls.Add(this.chkIsFwdable);
			this.grpDebug.Controls.Add(this.chkIsRwdable);
			this.grpDebug.Controls.Add(this.chkIsRecording);
			this.grpDebug.Controls.Add(this.chkIsPlaying);
			this.grpDebug.Controls.Add(this.chkIsOpened);
			this.grpDebug.Controls.Add(this.txtChannels);
			this.grpDebug.Controls.Add(this.txtLenght);
			this.grpDebug.Controls.Add(this.txtSamplerate);
			this.grpDebug.Controls.Add(this.txtPosition);
			this.grpDebug.Controls.Add(this.txtBitrate);
			this.grpDebug.Controls.Add(this.txtAlias);
			this.grpDebug.Controls.Add(this.txtFilename);
			this.grpDebug.Controls.Add(this.label7);
			this.grpDebug.Controls.Add(this.label5);
			this.grpDebug.Controls.Add(this.label6);
			this.grpDebug.Controls.Add(this.label1);
			this.grpDebug.Controls.Add(this.label4);
			this.grpDebug.Controls.Add(this.label3);
			this.grpDebug.Controls.Add(this.label2);
			this.grpDebug.Location = new System.Drawing.Point(3, 109);
			this.grpDebug.Name = "grpDebug";
			this.grpDebug.Size = new System.Drawing.Size(407, 202);
			this.grpDebug.TabIndex = 9;
			this.grpDebug.TabStop = false;
			this.grpDebug.Text = "Debug";
			this.grpDebug.Visible = false;
			// 
			// chkIsAppendable
			// 
			this.chkIsAppendable.AutoSize = true;
			this.chkIsAppendable.Enabled = false;
			this.chkIsAppendable.Location = new System.Drawing.Point(311, 179);
			this.chkIsAppendable.Name = "chkIsAppendable";
			this.chkIsAppendable.Size = new System.Drawing.Size(91, 17);
			this.chkIsAppendable.TabIndex = 37;
			this.chkIsAppendable.Text = "IsAppendable";
			this.chkIsAppendable.UseVisualStyleBackColor = true;
			// 
			// chkIsPlayable
			// 
			this.chkIsPlayable.AutoSize = true;
			this.chkIsPlayable.Enabled = false;
			this.chkIsPlayable.Location = new System.Drawing.Point(14, 179);
			this.chkIsPlayable.Name = "chkIsPlayable";
			this.chkIsPlayable.Size = new System.Drawing.Size(74, 17);
			this.chkIsPlayable.TabIndex = 37;
			this.chkIsPlayable.Text = "IsPlayable";
			this.chkIsPlayable.UseVisualStyleBackColor = true;
			// 
			// chkIsRecordable
			// 
			this.chkIsRecordable.AutoSize = true;
			this.chkIsRecordable.Enabled = false;
			this.chkIsRecordable.Location = new System.Drawing.Point(108, 179);
			this.chkIsRecordable.Name = "chkIsRecordable";
			this.chkIsRecordable.Size = new System.Drawing.Size(89, 17);
			this.chkIsRecordable.TabIndex = 37;
			this.chkIsRecordable.Text = "IsRecordable";
			this.chkIsRecordable.UseVisualStyleBackColor = true;
			// 
			// chkIsFwdable
			// 
			this.chkIsFwdable.AutoSize = true;
			this.chkIsFwdable.Enabled = false;
			this.chkIsFwdable.Location = new System.Drawing.Point(217, 179);
			this.chkIsFwdable.Name = "chkIsFwdable";
			this.chkIsFwdable.Size = new System.Drawing.Size(74, 17);
			this.chkIsFwdable.TabIndex = 37;
			this.chkIsFwdable.Text = "IsFwdable";
			this.chkIsFwdable.UseVisualStyleBackColor = true;
			// 
			// chkIsRwdable
			// 
			this.chkIsRwdable.AutoSize = true;
			this.chkIsRwdable.Enabled = false;
			this.chkIsRwdable.Location = new System.Drawing.Point(217, 160);
			this.chkIsRwdable.Name = "chkIsRwdable";
			this.chkIsRwdable.Size = new System.Drawing.Size(76, 17);
			this.chkIsRwdable.TabIndex = 37;
			this.chkIsRwdable.Text = "IsRwdable";
			this.chkIsRwdable.UseVisualStyleBackColor = true;
			// 
			// txtChannels
			// 
			this.txtChannels.Enabled = false;
			this.txtChannels.Location = new System.Drawing.Point(192, 93);
			this.txtChannels.Name = "txtChannels";
			this.txtChannels.Size = new System.Drawing.Size(54, 20);
			this.txtChannels.TabIndex = 34;
			// 
			// txtSamplerate
			// 
			this.txtSamplerate.Enabled = false;
			this.txtSamplerate.Location = new System.Drawing.Point(14, 93);
			this.txtSamplerate.Name = "txtSamplerate";
			this.txtSamplerate.Size = new System.Drawing.Size(100, 20);
			this.txtSamplerate.TabIndex = 33;
			// 
			// txtBitrate
			// 
			this.txtBitrate.Enabled = false;
			this.txtBitrate.Location = new System.Drawing.Point(130, 93);
			this.txtBitrate.Name = "txtBitrate";
			this.txtBitrate.Size = new System.Drawing.Size(51, 20);
			this.txtBitrate.TabIndex = 32;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(189, 77);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(57, 13);
			this.label7.TabIndex = 30;
			this.label7.Text = "Channels :";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(11, 77);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(66, 13);
			this.label6.TabIndex = 29;
			this.label6.Text = "Samplerate :";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(127, 77);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 28;
			this.label1.Text = "Bitrate :";
			// 
			// lblTimeLength
			// 
			this.lblTimeLength.Location = new System.Drawing.Point(193, 66);
			this.lblTimeLength.Name = "lblTimeLength";
			this.lblTimeLength.Size = new System.Drawing.Size(49, 13);
			this.lblTimeLength.TabIndex = 8;
			this.lblTimeLength.Text = "00:00.00";
			// 
			// lblPosition
			// 
			this.lblPosition.Location = new System.Drawing.Point(18, 66);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Size = new System.Drawing.Size(50, 13);
			this.lblPosition.TabIndex = 12;
			this.lblPosition.Text = "Position :";
			// 
			// lblLength
			// 
			this.lblLength.Location = new System.Drawing.Point(141, 66);
			this.lblLength.Name = "lblLength";
			this.lblLength.Size = new System.Drawing.Size(46, 13);
			this.lblLength.TabIndex = 12;
			this.lblLength.Text = "Length :";
			// 
			// grpDictationControl
			// 
			this.grpDictationControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.grpDictationControl.BackColor = System.Drawing.SystemColors.Control;
			this.grpDictationControl.Controls.Add(this.btnStop);
			this.grpDictationControl.Controls.Add(this.lblLength);
			this.grpDictationControl.Controls.Add(this.lblPosition);
			this.grpDictationControl.Controls.Add(this.btnRwdStart);
			this.grpDictationControl.Controls.Add(this.btnMarkSegmentEnd);
			this.grpDictationControl.Controls.Add(this.btnRwd);
			this.grpDictationControl.Controls.Add(this.btnMarkSegmentStart);
			this.grpDictationControl.Controls.Add(this.btnPlay);
			this.grpDictationControl.Controls.Add(this.btnFwd);
			this.grpDictationControl.Controls.Add(this.lblTimeLength);
			this.grpDictationControl.Controls.Add(this.btnFwdEnd);
			this.grpDictationControl.Controls.Add(this.lblTimePos);
			this.grpDictationControl.Controls.Add(this.btnRec);
			this.grpDictationControl.Controls.Add(this.btnRecordMode);
			this.grpDictationControl.Controls.Add(this.btnAppend);
			this.grpDictationControl.Controls.Add(this.trckBar);
			this.grpDictationControl.Location = new System.Drawing.Point(0, -6);
			this.grpDictationControl.Name = "grpDictationControl";
			this.grpDictationControl.Size = new System.Drawing.Size(266, 82);
			this.grpDictationControl.TabIndex = 13;
			this.grpDictationControl.TabStop = false;
			// 
			// btnStop
			// 
			this.btnStop.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnStop.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recStop;
			this.btnStop.Location = new System.Drawing.Point(74, 10);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(23, 23);
			this.btnStop.TabIndex = 4;
			this.btnStop.UseVisualStyleBackColor = false;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnRwdStart
			// 
			this.btnRwdStart.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnRwdStart.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recBegin;
			this.btnRwdStart.Location = new System.Drawing.Point(5, 10);
			this.btnRwdStart.Name = "btnRwdStart";
			this.btnRwdStart.Size = new System.Drawing.Size(23, 23);
			this.btnRwdStart.TabIndex = 1;
			this.btnRwdStart.UseVisualStyleBackColor = false;
			this.btnRwdStart.Click += new System.EventHandler(this.btnRwdStart_Click);
			// 
			// btnMarkSegmentEnd
			// 
			this.btnMarkSegmentEnd.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnMarkSegmentEnd.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recSegmentEnd;
			this.btnMarkSegmentEnd.Location = new System.Drawing.Point(239, 10);
			this.btnMarkSegmentEnd.Name = "btnMarkSegmentEnd";
			this.btnMarkSegmentEnd.Size = new System.Drawing.Size(23, 23);
			this.btnMarkSegmentEnd.TabIndex = 11;
			this.btnMarkSegmentEnd.UseVisualStyleBackColor = false;
			this.btnMarkSegmentEnd.Click += new System.EventHandler(this.btnMarkSegmentEnd_Click);
			// 
			// btnRwd
			// 
			this.btnRwd.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnRwd.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recRR;
			this.btnRwd.Location = new System.Drawing.Point(28, 10);
			this.btnRwd.Name = "btnRwd";
			this.btnRwd.Size = new System.Drawing.Size(23, 23);
			this.btnRwd.TabIndex = 2;
			this.btnRwd.UseVisualStyleBackColor = false;
			this.btnRwd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRwd_MouseDown);
			this.btnRwd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRwd_MouseUp);
			// 
			// btnMarkSegmentStart
			// 
			this.btnMarkSegmentStart.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnMarkSegmentStart.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recSegmentStart;
			this.btnMarkSegmentStart.Location = new System.Drawing.Point(217, 10);
			this.btnMarkSegmentStart.Name = "btnMarkSegmentStart";
			this.btnMarkSegmentStart.Size = new System.Drawing.Size(23, 23);
			this.btnMarkSegmentStart.TabIndex = 10;
			this.btnMarkSegmentStart.UseVisualStyleBackColor = false;
			this.btnMarkSegmentStart.Click += new System.EventHandler(this.btnMarkSegmentStart_Click);
			// 
			// btnPlay
			// 
			this.btnPlay.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnPlay.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recPlay2;
			this.btnPlay.Location = new System.Drawing.Point(51, 10);
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.Size = new System.Drawing.Size(23, 23);
			this.btnPlay.TabIndex = 3;
			this.btnPlay.UseVisualStyleBackColor = false;
			this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
			this.btnPlay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPlay_MouseDown);
			this.btnPlay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPlay_MouseUp);
			// 
			// btnFwd
			// 
			this.btnFwd.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnFwd.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recFF;
			this.btnFwd.Location = new System.Drawing.Point(97, 10);
			this.btnFwd.Name = "btnFwd";
			this.btnFwd.Size = new System.Drawing.Size(23, 23);
			this.btnFwd.TabIndex = 4;
			this.btnFwd.UseVisualStyleBackColor = false;
			this.btnFwd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFwd_MouseDown);
			this.btnFwd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFwd_MouseUp);
			// 
			// btnFwdEnd
			// 
			this.btnFwdEnd.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnFwdEnd.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recEnd;
			this.btnFwdEnd.Location = new System.Drawing.Point(120, 10);
			this.btnFwdEnd.Name = "btnFwdEnd";
			this.btnFwdEnd.Size = new System.Drawing.Size(23, 23);
			this.btnFwdEnd.TabIndex = 5;
			this.btnFwdEnd.UseVisualStyleBackColor = false;
			this.btnFwdEnd.Click += new System.EventHandler(this.btnFwdEnd_Click);
			// 
			// btnRec
			// 
			this.btnRec.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnRec.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recRecordBlack;
			this.btnRec.Location = new System.Drawing.Point(143, 10);
			this.btnRec.Name = "btnRec";
			this.btnRec.Size = new System.Drawing.Size(23, 23);
			this.btnRec.TabIndex = 6;
			this.btnRec.UseVisualStyleBackColor = false;
			this.btnRec.Click += new System.EventHandler(this.btnRec_Click);
			this.btnRec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRec_MouseDown);
			this.btnRec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRec_MouseUp);
			// 
			// btnRecordMode
			// 
			this.btnRecordMode.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnRecordMode.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recINS;
			this.btnRecordMode.Location = new System.Drawing.Point(173, 10);
			this.btnRecordMode.Name = "btnRecordMode";
			this.btnRecordMode.Size = new System.Drawing.Size(23, 23);
			this.btnRecordMode.TabIndex = 7;
			this.btnRecordMode.UseVisualStyleBackColor = false;
			this.btnRecordMode.Click += new System.EventHandler(this.btnRecordMode_Click);
			// 
			// btnAppend
			// 
			this.btnAppend.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnAppend.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recAppend;
			this.btnAppend.Location = new System.Drawing.Point(195, 10);
			this.btnAppend.Name = "btnAppend";
			this.btnAppend.Size = new System.Drawing.Size(23, 23);
			this.btnAppend.TabIndex = 8;
			this.btnAppend.UseVisualStyleBackColor = false;
			this.btnAppend.Click += new System.EventHandler(this.btnAppend_Click);
			// 
			// pnlInner
			// 
			this.pnlInner.Controls.Add(this.grpDictationControl);
			this.pnlInner.Location = new System.Drawing.Point(4, 4);
			this.pnlInner.Name = "pnlInner";
			this.pnlInner.Size = new System.Drawing.Size(266, 76);
			this.pnlInner.TabIndex = 14;
			// 
			// pnlOuter
			// 
			this.pnlOuter.Controls.Add(this.pnlInner);
			this.pnlOuter.Location = new System.Drawing.Point(0, 0);
			this.pnlOuter.Name = "pnlOuter";
			this.pnlOuter.Size = new System.Drawing.Size(274, 84);
			this.pnlOuter.TabIndex = 15;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton5,
            this.toolStripButton6,
            this.toolStripButton7});
			this.toolStrip1.Location = new System.Drawing.Point(111, 87);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(164, 25);
			this.toolStrip1.TabIndex = 16;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.Visible = false;
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.backBlue;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton1.Text = "toolStripButton1";
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.rewindBlue;
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton2.Text = "toolStripButton2";
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.playBlue;
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton3.Text = "toolStripButton3";
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.stopBlue;
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton4.Text = "toolStripButton4";
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton5.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.fastForwardBlue;
			this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton5.Text = "toolStripButton5";
			// 
			// toolStripButton6
			// 
			this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton6.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.forwardBlue;
			this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton6.Name = "toolStripButton6";
			this.toolStripButton6.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton6.Text = "toolStripButton6";
			// 
			// toolStripButton7
			// 
			this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton7.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recordBlue;
			this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton7.Name = "toolStripButton7";
			this.toolStripButton7.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton7.Text = "toolStripButton7";
			// 
			// trckBar
			// 
			this.trckBar.LargeChange = 1000;
			this.trckBar.Location = new System.Drawing.Point(5, 32);
			this.trckBar.Maximum = 100;
			this.trckBar.Name = "trckBar";
			this.trckBar.segments = new Segment[2];
			this.trckBar.Size = new System.Drawing.Size(257, 45);
			this.trckBar.SmallChange = 100;
			this.trckBar.TabIndex = 9;
			this.trckBar.TickFrequency = 0;
			this.trckBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trckBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trckBar_MouseUp);
			this.trckBar.OnSegment_Resize += new System.EventHandler(this.trckBar_OnSegment_Resize);
			this.trckBar.OnSegmentFirstHalf_Clicked += new System.EventHandler(this.trckBar_OnSegment_Clicked);
			this.trckBar.OnSegment_BeforeResize += new System.EventHandler(this.trckBar_OnSegment_BeforeResize);
			this.trckBar.OnSegmentSecondHalf_Clicked += new System.EventHandler(this.trckBar_OnSegmentSecondHalf_Clicked);
			this.trckBar.OnSegment_RightClicked += new System.EventHandler(this.trckBar_OnSegment_RightClicked);
			this.trckBar.OnSegment_AfterResize += new System.EventHandler(this.trckBar_OnSegment_AfterResize);
			this.trckBar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trckBar_KeyUp);
			this.trckBar.Scroll += new System.EventHandler(this.trckBar_Scroll);
			// 
			// SoundRecorderUI
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.pnlOuter);
			this.Controls.Add(this.grpDebug);
			this.Name = "SoundRecorderUI";
			this.Size = new System.Drawing.Size(413, 314);
			this.Load += new System.EventHandler(this.dictControl_Load);
			this.grpDebug.ResumeLayout(false);
			this.grpDebug.PerformLayout();
			this.grpDictationControl.ResumeLayout(false);
			this.grpDictationControl.PerformLayout();
			this.pnlInner.ResumeLayout(false);
			this.pnlOuter.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trckBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
	#endregion Component Designer generated code
	#region IComponents Members

		/// <summary>
		/// Exposes the designer container, which holds the tooltip, for the IComponents interface.
		/// </summary>
		public IContainer Components
		{
			get { return components; }
		}

		#endregion
	}
}

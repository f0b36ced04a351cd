/*
 * A compact transport bar for a SoundRecorderUI. Its buttons and slider forward user input to the
 * attached SoundRecorderUI, and that control pushes button states, position and length back
 * through RefreshRemote. The DictationControl property keeps a two-way link between the two
 * controls. The IsSpeechRecording flag, set by DisableTrckBar and cleared by EnableTrckBar, blocks
 * slider input and keeps the slider disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.Logging;

namespace Velneto.RISr2.DictationControl
{
  public partial class SoundRecorderRemote : UserControl, Velneto.RISr2.velvoNor.Controls.IComponents
  {
    public SoundRecorderRemote()
    {
      //For debug
      Logger.Log(102044, "Load Start: " + DateTime.Now.TimeOfDay);

      InitializeComponent();
    }

    SoundRecorderUI mDictationControl = null;
    /// <summary>
    /// The setter clears the previous UI's SoundRecorderRemote back-reference before storing the
    /// new one and pointing it at this control. Assigning null therefore only detaches.
    /// </summary>
    public SoundRecorderUI DictationControl
    {
      get { return mDictationControl; }
      set {
        if (mDictationControl != null)
        {
          mDictationControl.SoundRecorderRemote = null;
        }
        mDictationControl = value;
        if (mDictationControl != null)
        mDictationControl.SoundRecorderRemote = this;
      }
    }

    /// <summary>
    /// Guards the right-to-left swap in Load. A second Load would otherwise swap the buttons back
    /// to their original places.
    /// </summary>
    private bool firstTimeOfLoad = true;

    /// <summary>
    /// Calls MakeTransparent on each panel2 button bitmap every time Load runs, then mirrors the
    /// layout once when right-to-left is active.
    /// </summary>
    private void RemoteControl_Load(object sender, EventArgs e)
    {
      foreach(Control c in panel2.Controls)
      {
        if (c is Button)
        {
          if((c as Button).Image != null)
          ((c as Button).Image as Bitmap).MakeTransparent();
        }

      }
      // The slider stays left-to-right while the outer button pairs trade places: RwdStart with
      // Rec, Rwd with FwdEnd, and Play with Fwd. Stop keeps its slot. For example, btnRwdStart
      // moves from x=1 to x=133, and btnRec moves from x=133 to x=1.
      if (this.RightToLeft == RightToLeft.Yes && firstTimeOfLoad) 
      {
        trackBar1.RightToLeft = RightToLeft.No;

        Point rwdStart  = btnRwdStart.Location;
        Point rwd       = btnRwd.Location; 
        Point play      = btnPlay.Location; 
        Point stop      = btnStop.Location;
        Point fwd       = btnFwd.Location; 
        Point fwdEnd    = btnFwdEnd.Location; 
        Point rec       = btnRec.Location;
  
      
        btnRwdStart.Location = rec;
        btnRwd.Location = fwdEnd; 
        btnPlay.Location = fwd; 
        btnStop.Location = stop;
        btnFwd.Location = play; 
        btnFwdEnd.Location = rwd; 
        btnRec.Location = rwdStart; 
        
        firstTimeOfLoad = false;
      }
      Logger.Log(102045, "Load End: " + DateTime.Now.TimeOfDay);
    }

    /// <summary>
    /// Each group of controls is updated only when its control needs no Invoke. A call from another
    /// thread skips that group entirely rather than marshalling it. While recording, the outer
    /// panel turns LimeGreen in Insert mode and Red in any other mode; otherwise it is Transparent.
    /// </summary>
    public void RefreshRemote(bool aIsRwdable, bool aIsPlayable, bool aIsStopable, bool aIsFwdable, bool aIsRecordable, bool aIsRecording, int aPosition, int aLenght, RecordMode aRecordMode)
    {
      if (!btnRwdStart.InvokeRequired)
      {
        btnRwdStart.Enabled = btnRwd.Enabled = aIsRwdable;
        btnPlay.Enabled = aIsPlayable;
        btnStop.Enabled = aIsStopable;
        btnFwdEnd.Enabled = btnFwd.Enabled = aIsFwdable;
        btnRec.Enabled = aIsRecordable;
        if (aIsRecording)
          if (aRecordMode == RecordMode.Insert)
            pnlOuter.BackColor = Color.LimeGreen;
          else
            pnlOuter.BackColor = Color.Red;
        else
          pnlOuter.BackColor = Color.Transparent;
      }
      if (!trackBar1.InvokeRequired)
      {
        // Maximum is set before Value because TrackBar rejects a Value outside Minimum..Maximum.
        // For example, with length 5000 and position 6200, the slider stops at 5000 and is
        // disabled when the length is 0 or while speech recording.
        trackBar1.Maximum = aLenght;
        trackBar1.Enabled = aLenght > 0 && !IsSpeechRecording;
        // A negative position is clamped to 0, just as a position above the length is clamped to
        // the maximum.
        if (aLenght == 0)
          trackBar1.Value = 0;
        else if (aPosition > trackBar1.Maximum)
          trackBar1.Value = trackBar1.Maximum;
        else if (aPosition < 0)
          trackBar1.Value = 0;
        else
          trackBar1.Value = aPosition;
      }    
      if (!lblTimePos.InvokeRequired)
      {
        // Both labels are formatted by SoundRecorderUI.PosToTime from the same values that drive
        // the slider.
        lblTimePos.Text = SoundRecorderUI.PosToTime(aPosition);
        lblTimeLength.Text = SoundRecorderUI.PosToTime(aLenght);
      }
    }

    /// <summary>
    /// While true, the Scroll, KeyUp and MouseUp handlers ignore the slider, and RefreshRemote
    /// keeps it disabled.
    /// </summary>
    bool IsSpeechRecording = false;
    public void DisableTrckBar()
    {
      trackBar1.Enabled = false;
      IsSpeechRecording = true;
    }

    /// <summary>
    /// Enables the slider even when the length is 0. The next RefreshRemote disables it again in
    /// that case.
    /// </summary>
    public void EnableTrckBar()
    {
      trackBar1.Enabled = true;
      IsSpeechRecording = false;
    }
    
    
    
    /// <summary>
    /// Each button handler forwards to the same-named handler on the attached UI, passing the
    /// original sender. Nothing happens if no UI is attached. Click handlers also log a fixed code
    /// first.
    /// </summary>
    private void btnRwdStart_Click(object sender, EventArgs e)
    {

      Logger.Log(102046);
      if (this.DictationControl!= null)
      this.DictationControl.btnRwdStart_Click(sender, e);
    }

    private void btnRwd_MouseDown(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnRwd_MouseDown(sender, e);
    }

    private void btnRwd_MouseUp(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnRwd_MouseUp(sender, e);
    }

    private void btnPlay_Click(object sender, EventArgs e)
    {
      Logger.Log(102047);
      if(this.DictationControl!=null)
      this.DictationControl.btnPlay_Click(sender, e);
    }

    private void btnPlay_MouseDown(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnPlay_MouseDown(sender, e);
    }

    private void btnPlay_MouseUp(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnPlay_MouseUp(sender, e);
    }

    private void btnStop_Click(object sender, EventArgs e)
    {
      Logger.Log(102048);
      if (this.DictationControl != null)
      this.DictationControl.btnStop_Click(sender, e);
    }

    private void btnFwd_MouseDown(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnFwd_MouseDown(sender, e);
    }

    private void btnFwd_MouseUp(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnFwd_MouseUp(sender, e);
    }

    private void btnFwdEnd_Click(object sender, EventArgs e)
    {
      Logger.Log(102049);
      if (this.DictationControl != null)
      this.DictationControl.btnFwdEnd_Click(sender, e);
    }

    private void btnRec_Click(object sender, EventArgs e)
    {
      Logger.Log(102050);
      if (this.DictationControl != null)
      this.DictationControl.btnRec_Click(sender, e);
    }

    private void btnRec_MouseDown(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnRec_MouseDown(sender, e);
    }

    private void btnRec_MouseUp(object sender, MouseEventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.btnRec_MouseUp(sender, e);
    }

    /// <summary>
    /// Seeks the recorder directly rather than going through the UI. If a recording is running, the
    /// isRecording flag is cleared before stop is called, and the seek happens afterwards.
    /// </summary>
    private void trackBar1_Scroll(object sender, EventArgs e)
    {
      if (IsSpeechRecording)
        return;
      if (this.DictationControl == null)
        return;
      if (this.DictationControl.SoundRecorder.isRecording)
      {
        this.DictationControl.SoundRecorder.isRecording = false;
        this.DictationControl.SoundRecorder.stop();
      }
      this.DictationControl.SoundRecorder.seekToPos(trackBar1.Value);
    }

    /// <summary>
    /// Marking the key as handled during speech recording keeps the key from being processed
    /// further.
    /// </summary>
    private void trackBar1_KeyUp(object sender, KeyEventArgs e)
    {
      if (IsSpeechRecording)
      {
        e.Handled = true;
        return;
      }

      if (this.DictationControl != null)
      this.DictationControl.trckBar_KeyUp(sender, e);
    }

    private void trackBar1_MouseUp(object sender, MouseEventArgs e)
    {
      if (IsSpeechRecording)
        return;

      if (this.DictationControl != null)
      this.DictationControl.trckBar_MouseUp(sender, e);
    }

    /// <summary>
    /// Clears the attached recorder through SoundRecorder.clear; nothing happens when no UI is
    /// attached.
    /// </summary>
    private void resetDictationToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.DictationControl != null)
      this.DictationControl.SoundRecorder.clear();
    }

    /// <summary>
    /// Exposes the designer's component container through the IComponents interface; it may be
    /// null.
    /// </summary>
    public IContainer Components
    {
      get { return components; }
    }
  }
}

namespace Velneto.RISr2.DictationControl
{
  partial class SoundRecorderRemote
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pnlInner = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lblLength = new System.Windows.Forms.Label();
      this.lblTimeLength = new System.Windows.Forms.Label();
      this.lblTimePos = new System.Windows.Forms.Label();
      this.trackBar1 = new System.Windows.Forms.TrackBar();
      this.panel2 = new System.Windows.Forms.Panel();
      this.btnRwd = new System.Windows.Forms.Button();
      this.btnFwdEnd = new System.Windows.Forms.Button();
      this.btnPlay = new System.Windows.Forms.Button();
      this.btnStop = new System.Windows.Forms.Button();
      this.btnFwd = new System.Windows.Forms.Button();
      this.btnRec = new System.Windows.Forms.Button();
      this.btnRwdStart = new System.Windows.Forms.Button();
      this.pnlOuter = new System.Windows.Forms.Panel();
      this.pnlInner.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
      this.panel2.SuspendLayout();
      this.pnlOuter.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlInner
      // 
      this.pnlInner.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlInner.BackColor = System.Drawing.Color.GhostWhite;
      this.pnlInner.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pnlInner.Controls.Add(this.panel1);
      this.pnlInner.Controls.Add(this.panel2);
      this.pnlInner.Location = new System.Drawing.Point(3, 4);
      this.pnlInner.Name = "pnlInner";
      this.pnlInner.Size = new System.Drawing.Size(286, 27);
      this.pnlInner.TabIndex = 14;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.lblLength);
      this.panel1.Controls.Add(this.lblTimeLength);
      this.panel1.Controls.Add(this.lblTimePos);
      this.panel1.Controls.Add(this.trackBar1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(155, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(127, 23);
      this.panel1.TabIndex = 19;
      // 
      // lblLength
      // 
      this.lblLength.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.lblLength.AutoSize = true;
      this.lblLength.BackColor = System.Drawing.Color.GhostWhite;
      this.lblLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLength.ForeColor = System.Drawing.Color.Black;
      this.lblLength.Location = new System.Drawing.Point(60, -1);
      this.lblLength.Name = "lblLength";
      this.lblLength.Size = new System.Drawing.Size(8, 12);
      this.lblLength.TabIndex = 18;
      this.lblLength.Text = "/";
      // 
      // lblTimeLength
      // 
      this.lblTimeLength.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.lblTimeLength.BackColor = System.Drawing.Color.GhostWhite;
      this.lblTimeLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblTimeLength.ForeColor = System.Drawing.Color.Black;
      this.lblTimeLength.Location = new System.Drawing.Point(69, -1);
      this.lblTimeLength.Name = "lblTimeLength";
      this.lblTimeLength.Size = new System.Drawing.Size(49, 13);
      this.lblTimeLength.TabIndex = 16;
      this.lblTimeLength.Text = "00:00.00";
      // 
      // lblTimePos
      // 
      this.lblTimePos.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.lblTimePos.BackColor = System.Drawing.Color.GhostWhite;
      this.lblTimePos.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblTimePos.ForeColor = System.Drawing.Color.Black;
      this.lblTimePos.Location = new System.Drawing.Point(11, -1);
      this.lblTimePos.Name = "lblTimePos";
      this.lblTimePos.Size = new System.Drawing.Size(49, 13);
      this.lblTimePos.TabIndex = 17;
      this.lblTimePos.Text = "00:00.00";
      this.lblTimePos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // trackBar1
      // 
      this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.trackBar1.AutoSize = false;
      this.trackBar1.LargeChange = 1000;
      this.trackBar1.Location = new System.Drawing.Point(3, 11);
      this.trackBar1.Name = "trackBar1";
      this.trackBar1.Size = new System.Drawing.Size(124, 16);
      this.trackBar1.SmallChange = 100;
      this.trackBar1.TabIndex = 15;
      this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
      this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
      this.trackBar1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trackBar1_KeyUp);
      this.trackBar1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseUp);
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.btnRwd);
      this.panel2.Controls.Add(this.btnFwdEnd);
      this.panel2.Controls.Add(this.btnPlay);
      this.panel2.Controls.Add(this.btnStop);
      this.panel2.Controls.Add(this.btnFwd);
      this.panel2.Controls.Add(this.btnRec);
      this.panel2.Controls.Add(this.btnRwdStart);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(155, 23);
      this.panel2.TabIndex = 20;
      // 
      // btnRwd
      // 
      this.btnRwd.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnRwd.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnRwd.Enabled = false;
      this.btnRwd.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recRR;
      this.btnRwd.Location = new System.Drawing.Point(23, 0);
      this.btnRwd.Name = "btnRwd";
      this.btnRwd.Size = new System.Drawing.Size(23, 23);
      this.btnRwd.TabIndex = 8;
      this.btnRwd.UseVisualStyleBackColor = false;
      this.btnRwd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRwd_MouseDown);
      this.btnRwd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRwd_MouseUp);
      // 
      // btnFwdEnd
      // 
      this.btnFwdEnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnFwdEnd.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnFwdEnd.Enabled = false;
      this.btnFwdEnd.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recEnd;
      this.btnFwdEnd.Location = new System.Drawing.Point(111, 0);
      this.btnFwdEnd.Name = "btnFwdEnd";
      this.btnFwdEnd.Size = new System.Drawing.Size(23, 23);
      this.btnFwdEnd.TabIndex = 12;
      this.btnFwdEnd.UseVisualStyleBackColor = false;
      this.btnFwdEnd.Click += new System.EventHandler(this.btnFwdEnd_Click);
      // 
      // btnPlay
      // 
      this.btnPlay.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnPlay.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnPlay.Enabled = false;
      this.btnPlay.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recPlay2;
      this.btnPlay.Location = new System.Drawing.Point(45, 0);
      this.btnPlay.Name = "btnPlay";
      this.btnPlay.Size = new System.Drawing.Size(23, 23);
      this.btnPlay.TabIndex = 9;
      this.btnPlay.UseVisualStyleBackColor = false;
      this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
      this.btnPlay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPlay_MouseDown);
      this.btnPlay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPlay_MouseUp);
      // 
      // btnStop
      // 
      this.btnStop.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnStop.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnStop.Enabled = false;
      this.btnStop.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recStop;
      this.btnStop.Location = new System.Drawing.Point(67, 0);
      this.btnStop.Name = "btnStop";
      this.btnStop.Size = new System.Drawing.Size(23, 23);
      this.btnStop.TabIndex = 11;
      this.btnStop.UseVisualStyleBackColor = false;
      this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
      // 
      // btnFwd
      // 
      this.btnFwd.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnFwd.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnFwd.Enabled = false;
      this.btnFwd.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recFF;
      this.btnFwd.Location = new System.Drawing.Point(89, 0);
      this.btnFwd.Name = "btnFwd";
      this.btnFwd.Size = new System.Drawing.Size(23, 23);
      this.btnFwd.TabIndex = 10;
      this.btnFwd.UseVisualStyleBackColor = false;
      this.btnFwd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFwd_MouseDown);
      this.btnFwd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFwd_MouseUp);
      // 
      // btnRec
      // 
      this.btnRec.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnRec.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnRec.Enabled = false;
      this.btnRec.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recRecordBlack;
      this.btnRec.Location = new System.Drawing.Point(133, 0);
      this.btnRec.Name = "btnRec";
      this.btnRec.Size = new System.Drawing.Size(23, 23);
      this.btnRec.TabIndex = 13;
      this.btnRec.UseVisualStyleBackColor = false;
      this.btnRec.Click += new System.EventHandler(this.btnRec_Click);
      this.btnRec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRec_MouseDown);
      this.btnRec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRec_MouseUp);
      // 
      // btnRwdStart
      // 
      this.btnRwdStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnRwdStart.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnRwdStart.Enabled = false;
      this.btnRwdStart.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.recBegin;
      this.btnRwdStart.Location = new System.Drawing.Point(1, 0);
      this.btnRwdStart.Name = "btnRwdStart";
      this.btnRwdStart.Size = new System.Drawing.Size(23, 23);
      this.btnRwdStart.TabIndex = 7;
      this.btnRwdStart.UseVisualStyleBackColor = false;
      this.btnRwdStart.Click += new System.EventHandler(this.btnRwdStart_Click);
      // 
      // pnlOuter
      // 
      this.pnlOuter.BackColor = System.Drawing.Color.Transparent;
      this.pnlOuter.Controls.Add(this.pnlInner);
      this.pnlOuter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlOuter.Location = new System.Drawing.Point(0, 0);
      this.pnlOuter.Name = "pnlOuter";
      this.pnlOuter.Size = new System.Drawing.Size(292, 35);
      this.pnlOuter.TabIndex = 15;
      // 
      // SoundRecorderRemote
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.pnlOuter);
      this.Name = "SoundRecorderRemote";
      this.Size = new System.Drawing.Size(292, 35);
      this.Load += new System.EventHandler(this.RemoteControl_Load);
      this.pnlInner.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
      this.panel2.ResumeLayout(false);
      this.pnlOuter.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button btnStop;
    private System.Windows.Forms.Button btnRwd;
    private System.Windows.Forms.Button btnPlay;
    private System.Windows.Forms.Button btnFwd;
    private System.Windows.Forms.Button btnFwdEnd;
    private System.Windows.Forms.Button btnRec;
    private System.Windows.Forms.Panel pnlInner;
    private System.Windows.Forms.Panel pnlOuter;
    private System.Windows.Forms.Button btnRwdStart;
    private System.Windows.Forms.TrackBar trackBar1;
    private System.Windows.Forms.Label lblTimeLength;
    private System.Windows.Forms.Label lblTimePos;
    private System.Windows.Forms.Label lblLength;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;

  }
}

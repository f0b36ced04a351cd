namespace Velneto.RISr2.velvoNor.ApplicationServer
{
    partial class ApplicationServerScheduler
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tpStart = new System.Windows.Forms.DateTimePicker();
            this.rbHourly = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.gbSchedule = new System.Windows.Forms.GroupBox();
            this.cbMonthDays = new System.Windows.Forms.CheckedListBox();
            this.lblRecur2 = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.cbMonths = new System.Windows.Forms.CheckedListBox();
            this.cbWeekDays = new System.Windows.Forms.CheckedListBox();
            this.lblMonths = new System.Windows.Forms.Label();
            this.lblRecur = new System.Windows.Forms.Label();
            this.numInterval = new System.Windows.Forms.NumericUpDown();
            this.rbYearly = new System.Windows.Forms.RadioButton();
            this.rbMonthly = new System.Windows.Forms.RadioButton();
            this.rbWeekly = new System.Windows.Forms.RadioButton();
            this.dpStart = new System.Windows.Forms.DateTimePicker();
            this.rbDaily = new System.Windows.Forms.RadioButton();
            this.rbOnce = new System.Windows.Forms.RadioButton();
            this.rbMinutes = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.gbSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleName = "JustTranslate";
            this.groupBox2.Controls.Add(this.rbMinutes);
            this.groupBox2.Controls.Add(this.tpStart);
            this.groupBox2.Controls.Add(this.rbHourly);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.gbSchedule);
            this.groupBox2.Controls.Add(this.rbYearly);
            this.groupBox2.Controls.Add(this.rbMonthly);
            this.groupBox2.Controls.Add(this.rbWeekly);
            this.groupBox2.Controls.Add(this.dpStart);
            this.groupBox2.Controls.Add(this.rbDaily);
            this.groupBox2.Controls.Add(this.rbOnce);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(436, 258);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Schedule";
            // 
            // tpStart
            // 
            this.tpStart.CustomFormat = "HH:mm";
            this.tpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tpStart.Location = new System.Drawing.Point(371, 19);
            this.tpStart.Name = "tpStart";
            this.tpStart.ShowUpDown = true;
            this.tpStart.Size = new System.Drawing.Size(57, 20);
            this.tpStart.TabIndex = 7;
            this.tpStart.ValueChanged += new System.EventHandler(this.tpStart_ValueChanged);
            // 
            // rbHourly
            // 
            this.rbHourly.AccessibleName = "JustTranslate";
            this.rbHourly.AutoSize = true;
            this.rbHourly.Location = new System.Drawing.Point(6, 67);
            this.rbHourly.Name = "rbHourly";
            this.rbHourly.Size = new System.Drawing.Size(55, 17);
            this.rbHourly.TabIndex = 1;
            this.rbHourly.TabStop = true;
            this.rbHourly.Text = "Hourly";
            this.rbHourly.UseVisualStyleBackColor = true;
            this.rbHourly.CheckedChanged += new System.EventHandler(this.rbHourly_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AccessibleName = "JustTranslate";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(80, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Start:";
            // 
            // gbSchedule
            // 
            this.gbSchedule.Controls.Add(this.cbMonthDays);
            this.gbSchedule.Controls.Add(this.lblRecur2);
            this.gbSchedule.Controls.Add(this.lblDays);
            this.gbSchedule.Controls.Add(this.cbMonths);
            this.gbSchedule.Controls.Add(this.cbWeekDays);
            this.gbSchedule.Controls.Add(this.lblMonths);
            this.gbSchedule.Controls.Add(this.lblRecur);
            this.gbSchedule.Controls.Add(this.numInterval);
            this.gbSchedule.Location = new System.Drawing.Point(83, 45);
            this.gbSchedule.Name = "gbSchedule";
            this.gbSchedule.Size = new System.Drawing.Size(345, 210);
            this.gbSchedule.TabIndex = 8;
            this.gbSchedule.TabStop = false;
            // 
            // cbMonthDays
            // 
            this.cbMonthDays.CheckOnClick = true;
            this.cbMonthDays.ColumnWidth = 40;
            this.cbMonthDays.FormattingEnabled = true;
            this.cbMonthDays.Location = new System.Drawing.Point(9, 141);
            this.cbMonthDays.MultiColumn = true;
            this.cbMonthDays.Name = "cbMonthDays";
            this.cbMonthDays.Size = new System.Drawing.Size(330, 64);
            this.cbMonthDays.TabIndex = 2;
            this.cbMonthDays.ThreeDCheckBoxes = true;
            this.cbMonthDays.Visible = false;
            this.cbMonthDays.SelectedIndexChanged += new System.EventHandler(this.cbMonthDays_SelectedIndexChanged);
            // 
            // lblRecur2
            // 
            this.lblRecur2.AccessibleName = "JustTranslate";
            this.lblRecur2.AutoSize = true;
            this.lblRecur2.Location = new System.Drawing.Point(133, 21);
            this.lblRecur2.Name = "lblRecur2";
            this.lblRecur2.Size = new System.Drawing.Size(152, 13);
            this.lblRecur2.TabIndex = 2;
            this.lblRecur2.Text = "days / weeks / months / years";
            // 
            // lblDays
            // 
            this.lblDays.AccessibleName = "JustTranslate";
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(6, 117);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(34, 13);
            this.lblDays.TabIndex = 7;
            this.lblDays.Text = "Days:";
            // 
            // cbMonths
            // 
            this.cbMonths.CheckOnClick = true;
            this.cbMonths.ColumnWidth = 105;
            this.cbMonths.FormattingEnabled = true;
            this.cbMonths.Location = new System.Drawing.Point(9, 45);
            this.cbMonths.MultiColumn = true;
            this.cbMonths.Name = "cbMonths";
            this.cbMonths.Size = new System.Drawing.Size(330, 64);
            this.cbMonths.TabIndex = 1;
            this.cbMonths.ThreeDCheckBoxes = true;
            this.cbMonths.Visible = false;
            this.cbMonths.SelectedIndexChanged += new System.EventHandler(this.cbMonths_SelectedIndexChanged);
            // 
            // cbWeekDays
            // 
            this.cbWeekDays.CheckOnClick = true;
            this.cbWeekDays.FormattingEnabled = true;
            this.cbWeekDays.Location = new System.Drawing.Point(9, 45);
            this.cbWeekDays.MultiColumn = true;
            this.cbWeekDays.Name = "cbWeekDays";
            this.cbWeekDays.Size = new System.Drawing.Size(250, 64);
            this.cbWeekDays.TabIndex = 3;
            this.cbWeekDays.ThreeDCheckBoxes = true;
            this.cbWeekDays.SelectedIndexChanged += new System.EventHandler(this.cbWeekDays_SelectedIndexChanged);
            // 
            // lblMonths
            // 
            this.lblMonths.AccessibleName = "JustTranslate";
            this.lblMonths.AutoSize = true;
            this.lblMonths.Location = new System.Drawing.Point(6, 21);
            this.lblMonths.Name = "lblMonths";
            this.lblMonths.Size = new System.Drawing.Size(45, 13);
            this.lblMonths.TabIndex = 8;
            this.lblMonths.Text = "Months:";
            // 
            // lblRecur
            // 
            this.lblRecur.AccessibleName = "JustTranslate";
            this.lblRecur.AutoSize = true;
            this.lblRecur.Location = new System.Drawing.Point(6, 21);
            this.lblRecur.Name = "lblRecur";
            this.lblRecur.Size = new System.Drawing.Size(68, 13);
            this.lblRecur.TabIndex = 1;
            this.lblRecur.Text = "Recur every:";
            // 
            // numInterval
            // 
            this.numInterval.Location = new System.Drawing.Point(80, 19);
            this.numInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numInterval.Name = "numInterval";
            this.numInterval.Size = new System.Drawing.Size(47, 20);
            this.numInterval.TabIndex = 0;
            this.numInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numInterval.ValueChanged += new System.EventHandler(this.numInterval_ValueChanged);
            this.numInterval.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numInterval_KeyUp);
            // 
            // rbYearly
            // 
            this.rbYearly.AccessibleName = "JustTranslate";
            this.rbYearly.AutoSize = true;
            this.rbYearly.Location = new System.Drawing.Point(6, 159);
            this.rbYearly.Name = "rbYearly";
            this.rbYearly.Size = new System.Drawing.Size(54, 17);
            this.rbYearly.TabIndex = 5;
            this.rbYearly.Text = "Yearly";
            this.rbYearly.UseVisualStyleBackColor = true;
            this.rbYearly.CheckedChanged += new System.EventHandler(this.rbYearly_CheckedChanged);
            // 
            // rbMonthly
            // 
            this.rbMonthly.AccessibleName = "JustTranslate";
            this.rbMonthly.AutoSize = true;
            this.rbMonthly.Location = new System.Drawing.Point(6, 136);
            this.rbMonthly.Name = "rbMonthly";
            this.rbMonthly.Size = new System.Drawing.Size(62, 17);
            this.rbMonthly.TabIndex = 4;
            this.rbMonthly.TabStop = true;
            this.rbMonthly.Text = "Monthly";
            this.rbMonthly.UseVisualStyleBackColor = true;
            this.rbMonthly.CheckedChanged += new System.EventHandler(this.rbMonthly_CheckedChanged);
            // 
            // rbWeekly
            // 
            this.rbWeekly.AccessibleName = "JustTranslate";
            this.rbWeekly.AutoSize = true;
            this.rbWeekly.Location = new System.Drawing.Point(6, 113);
            this.rbWeekly.Name = "rbWeekly";
            this.rbWeekly.Size = new System.Drawing.Size(61, 17);
            this.rbWeekly.TabIndex = 3;
            this.rbWeekly.Text = "Weekly";
            this.rbWeekly.UseVisualStyleBackColor = true;
            this.rbWeekly.CheckedChanged += new System.EventHandler(this.rbWeekly_CheckedChanged);
            // 
            // dpStart
            // 
            this.dpStart.CustomFormat = "dd/MMMM/yyyy HH:mm";
            this.dpStart.Location = new System.Drawing.Point(115, 19);
            this.dpStart.Name = "dpStart";
            this.dpStart.Size = new System.Drawing.Size(250, 20);
            this.dpStart.TabIndex = 6;
            this.dpStart.ValueChanged += new System.EventHandler(this.dpStart_ValueChanged);
            // 
            // rbDaily
            // 
            this.rbDaily.AccessibleName = "JustTranslate";
            this.rbDaily.AutoSize = true;
            this.rbDaily.Location = new System.Drawing.Point(6, 90);
            this.rbDaily.Name = "rbDaily";
            this.rbDaily.Size = new System.Drawing.Size(48, 17);
            this.rbDaily.TabIndex = 2;
            this.rbDaily.TabStop = true;
            this.rbDaily.Text = "Daily";
            this.rbDaily.UseVisualStyleBackColor = true;
            this.rbDaily.CheckedChanged += new System.EventHandler(this.rbDaily_CheckedChanged);
            // 
            // rbOnce
            // 
            this.rbOnce.AccessibleName = "JustTranslate";
            this.rbOnce.AutoSize = true;
            this.rbOnce.Location = new System.Drawing.Point(6, 19);
            this.rbOnce.Name = "rbOnce";
            this.rbOnce.Size = new System.Drawing.Size(51, 17);
            this.rbOnce.TabIndex = 0;
            this.rbOnce.Text = "Once";
            this.rbOnce.UseVisualStyleBackColor = true;
            this.rbOnce.CheckedChanged += new System.EventHandler(this.rbOnce_CheckedChanged);
            // 
            // rbMinutes
            // 
            this.rbMinutes.AccessibleName = "JustTranslate";
            this.rbMinutes.AutoSize = true;
            this.rbMinutes.Location = new System.Drawing.Point(5, 42);
            this.rbMinutes.Name = "rbMinutes";
            this.rbMinutes.Size = new System.Drawing.Size(62, 17);
            this.rbMinutes.TabIndex = 12;
            this.rbMinutes.TabStop = true;
            this.rbMinutes.Text = "Minutes";
            this.rbMinutes.UseVisualStyleBackColor = true;
            this.rbMinutes.CheckedChanged += new System.EventHandler(this.rbMinutes_CheckedChanged);
            // 
            // ApplicationServerScheduler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Name = "ApplicationServerScheduler";
            this.Size = new System.Drawing.Size(444, 267);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbSchedule.ResumeLayout(false);
            this.gbSchedule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DateTimePicker tpStart;
        private System.Windows.Forms.RadioButton rbHourly;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox gbSchedule;
        private System.Windows.Forms.CheckedListBox cbMonthDays;
        private System.Windows.Forms.Label lblRecur2;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.CheckedListBox cbMonths;
        private System.Windows.Forms.CheckedListBox cbWeekDays;
        private System.Windows.Forms.Label lblMonths;
        private System.Windows.Forms.Label lblRecur;
        private System.Windows.Forms.NumericUpDown numInterval;
        private System.Windows.Forms.RadioButton rbYearly;
        private System.Windows.Forms.RadioButton rbMonthly;
        private System.Windows.Forms.RadioButton rbWeekly;
        private System.Windows.Forms.DateTimePicker dpStart;
        private System.Windows.Forms.RadioButton rbDaily;
        private System.Windows.Forms.RadioButton rbOnce;
        private System.Windows.Forms.RadioButton rbMinutes;
    }
}

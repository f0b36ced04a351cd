namespace Velneto.RISr2.velvoNor.MgmtRpts
{
    partial class ParmTextBoxRangeCtrl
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
            this.dateRangeGroup = new System.Windows.Forms.GroupBox();
            this.prompt = new System.Windows.Forms.Label();
            this.endGroupBox = new System.Windows.Forms.GroupBox();
            this.endTextBox = new System.Windows.Forms.TextBox();
            this.startGroupBox = new System.Windows.Forms.GroupBox();
            this.startTextBox = new System.Windows.Forms.TextBox();
            this.dateRangeGroup.SuspendLayout();
            this.endGroupBox.SuspendLayout();
            this.startGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateRangeGroup
            // 
            this.dateRangeGroup.AccessibleName = "UI.Misc.MgtReports.Parameters.OpenForm";
            this.dateRangeGroup.Controls.Add(this.prompt);
            this.dateRangeGroup.Controls.Add(this.endGroupBox);
            this.dateRangeGroup.Controls.Add(this.startGroupBox);
            this.dateRangeGroup.Location = new System.Drawing.Point(3, 3);
            this.dateRangeGroup.Name = "dateRangeGroup";
            this.dateRangeGroup.Size = new System.Drawing.Size(474, 119);
            this.dateRangeGroup.TabIndex = 4;
            this.dateRangeGroup.TabStop = false;
            this.dateRangeGroup.Text = "groupBox1";
            // 
            // prompt
            // 
            this.prompt.AccessibleName = "";
            this.prompt.AutoSize = true;
            this.prompt.Location = new System.Drawing.Point(6, 25);
            this.prompt.Name = "prompt";
            this.prompt.Size = new System.Drawing.Size(99, 13);
            this.prompt.TabIndex = 2;
            this.prompt.Text = "Enter range values:";
            // 
            // endGroupBox
            // 
            this.endGroupBox.AccessibleName = "UI.Misc.MgtReports.Parameters.OpenForm";
            this.endGroupBox.Controls.Add(this.endTextBox);
            this.endGroupBox.Location = new System.Drawing.Point(240, 49);
            this.endGroupBox.Name = "endGroupBox";
            this.endGroupBox.Size = new System.Drawing.Size(220, 57);
            this.endGroupBox.TabIndex = 1;
            this.endGroupBox.TabStop = false;
            this.endGroupBox.Text = "End";
            // 
            // endTextBox
            // 
            this.endTextBox.Location = new System.Drawing.Point(6, 22);
            this.endTextBox.Name = "endTextBox";
            this.endTextBox.Size = new System.Drawing.Size(198, 20);
            this.endTextBox.TabIndex = 1;
            this.endTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // startGroupBox
            // 
            this.startGroupBox.AccessibleName = "UI.Misc.MgtReports.Parameters.OpenForm";
            this.startGroupBox.Controls.Add(this.startTextBox);
            this.startGroupBox.Location = new System.Drawing.Point(9, 49);
            this.startGroupBox.Name = "startGroupBox";
            this.startGroupBox.Size = new System.Drawing.Size(220, 57);
            this.startGroupBox.TabIndex = 0;
            this.startGroupBox.TabStop = false;
            this.startGroupBox.Text = "Start";
            // 
            // startTextBox
            // 
            this.startTextBox.Location = new System.Drawing.Point(6, 22);
            this.startTextBox.Name = "startTextBox";
            this.startTextBox.Size = new System.Drawing.Size(201, 20);
            this.startTextBox.TabIndex = 0;
            this.startTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // ParmTextBoxRangeCtrl
            // 
            this.AccessibleName = "UI.Misc.MgtReports.Parameters.OpenForm";
            this.Controls.Add(this.dateRangeGroup);
            this.Name = "ParmTextBoxRangeCtrl";
            this.Load += new System.EventHandler(this.ParmDateRange_Load);
            this.Size = new System.Drawing.Size(478, 122);
            this.dateRangeGroup.ResumeLayout(false);
            this.dateRangeGroup.PerformLayout();
            this.endGroupBox.ResumeLayout(false);
            this.endGroupBox.PerformLayout();
            this.startGroupBox.ResumeLayout(false);
            this.startGroupBox.PerformLayout();
            this.ResumeLayout(false);


        }

        #endregion

        private System.Windows.Forms.GroupBox dateRangeGroup;
        private System.Windows.Forms.Label prompt;
        private System.Windows.Forms.GroupBox endGroupBox;
        private System.Windows.Forms.GroupBox startGroupBox;
        private System.Windows.Forms.TextBox endTextBox;
        private System.Windows.Forms.TextBox startTextBox;

    }
}

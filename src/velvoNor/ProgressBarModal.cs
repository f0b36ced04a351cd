/*
 * Shows a fixed dialog whose progress bar fills on a timer rather than from real work. When built
 * with internalProgressUpdate, Load starts a BackgroundWorker that advances one item every
 * OneItemDurationMS, then idles until RunWorkerCompleted sets abort. The worker's completion
 * handler then hides the form, raises ProgressBarClosed with ProgressBarClosedArgs, and closes it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace Velneto.RISr2.velvoNor
{
    public class ProgressBarModal : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handed back unchanged as the Argument of ProgressBarClosedEventArgs when the worker
        /// finishes.
        /// </summary>
        public object ProgressBarClosedArgs { get; set; }

        public ProgressBarModal()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ItemsCount becomes the bar maximum, so ten items at 500 ms each fill the bar in about
        /// five seconds.
        /// </summary>
        public ProgressBarModal(string title, string progressMessage, bool internalProgressUpdate, int itemsCount, int oneItemDurationMS)
        {
            InitializeComponent();

            this.Text = title;
            ProgressMessage = progressMessage;
            this.internalProgressUpdate = internalProgressUpdate;
            ItemsCount = itemsCount;
            OneItemDurationMS = oneItemDurationMS;

        }

        // progress message format string
        public string ProgressMessage { get; set; }
        public string TimeRemainingMessage { get; set; }
        public int ItemsCount { get; set; }
        /// <summary>
        /// Read again on every worker iteration, so changing it mid-run, as RunWorkerCompleted
        /// does, changes the pace of the remaining steps.
        /// </summary>
        public int OneItemDurationMS { get; set; }

        private bool internalProgressUpdate;
       
        /// <summary>
        /// Shared with the worker loop, which starts from this value; it begins at zero.
        /// </summary>
        int counter = 0;

        private void progressUpdater_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            // Reports the count of items done, from 1 to ItemsCount, not a percentage, matching
            // the bar's Maximum.
            for (; counter < ItemsCount; counter++)
            {
                Thread.Sleep(OneItemDurationMS);
                bw.ReportProgress(counter + 1); // report the number of processed items
                System.Console.WriteLine("counter = {0}", counter);

            }

            // Once the bar is full the worker polls every 10 ms, so completion and closing wait
            // until RunWorkerCompleted sets abort.
            while (!abort)
            {
                System.Console.WriteLine("Still not aborting");
                Thread.Sleep(10);
            }

            System.Console.WriteLine("progressUpdater_DoWork finished");

        }

        private void progressUpdater_UpdateProgress(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            // ProgressMessage is a format string where {0} gets the items done and {1} the total,
            // so at 3 of 10 'Item {0} of {1}' reads 'Item 3 of 10'.
            labelProgress.Text = String.Format(ProgressMessage, progressBar.Value, ItemsCount);

        }

        // the event handler for the progress updater's  
        // RunWorkerCompleted event 
        public void progressUpdater_RunWorkerCompleted(

            object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the worker returns; the form is hidden before listeners
            // are notified.
            this.Hide();

            if (ProgressBarClosed != null)
            {
                ProgressBarClosed(this, new ProgressBarClosedEventArgs(this.ProgressBarClosedArgs));
            }

            this.Close();
        }

        bool abort = false;
        public void RunWorkerCompleted(bool forceClose)
        {
            // Releases the worker's idle loop so its completion handler can run.
            abort = true;
            if (forceClose)
            {
                this.Hide();
                this.Close();
            }
            else
            {
                // If not forced and short of Maximum - 1, the remaining steps run at 20 ms each
                // and the worker's completion closes the form; at 4 of 10, six steps take about
                // 120 ms.
                if (progressBar.Value < progressBar.Maximum - 1)
                {
                    OneItemDurationMS = 20;
                }
                else
                {
                    this.Hide();
                    this.Close();
                }
            }
        }

        private void ProgressBarModal_Load(object sender, EventArgs e)
        {
            progressBar.Value = 0;
            progressBar.Minimum = 0;
            // The bar counts items, so Maximum equals ItemsCount.
            progressBar.Maximum = ItemsCount; 
            progressBar.Step = 1;

            labelTimeRemaining.Visible = false;

            // Without internalProgressUpdate no worker runs and nothing in this class moves the
            // bar.
            if (internalProgressUpdate)
            {
                BackgroundWorker progressUpdater = new BackgroundWorker();
                progressUpdater.WorkerReportsProgress = true;
                progressUpdater.ProgressChanged += new ProgressChangedEventHandler(progressUpdater_UpdateProgress);
                progressUpdater.DoWork += new DoWorkEventHandler(progressUpdater_DoWork);
                progressUpdater.RunWorkerCompleted += new RunWorkerCompletedEventHandler(progressUpdater_RunWorkerCompleted);
                progressUpdater.RunWorkerAsync();
            }

        }

        #region Windows Form Designer generated code



        #region Events

        /// <summary>
        /// Raised only by progressUpdater_RunWorkerCompleted; RunWorkerCompleted does not raise it
        /// itself.
        /// </summary>
        public event ProgressBarClosedEventHandler ProgressBarClosed;
        #endregion





        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar progressBar;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Label labelTimeRemaining;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.labelTimeRemaining = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.ImeMode = System.Windows.Forms.ImeMode.On;
            this.progressBar.Location = new System.Drawing.Point(10, 150);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(600, 30);
            this.progressBar.TabIndex = 0;
            this.progressBar.Text = "[Formatted]";
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(12, 18);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(35, 13);
            this.labelProgress.TabIndex = 0;
            this.labelProgress.Text = "label1";
            // 
            // labelTimeRemaining
            // 
            this.labelTimeRemaining.AutoSize = true;
            this.labelTimeRemaining.Location = new System.Drawing.Point(12, 50);
            this.labelTimeRemaining.Name = "labelTimeRemaining";
            this.labelTimeRemaining.Size = new System.Drawing.Size(35, 13);
            this.labelTimeRemaining.TabIndex = 1;
            this.labelTimeRemaining.Text = "label1";
            // 
            // ProgressBarModal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 191);
            this.ControlBox = false;
            this.Controls.Add(this.labelTimeRemaining);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarModal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProgressBarModal";
            this.Load += new System.EventHandler(this.ProgressBarModal_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

 
        #endregion


    }
}

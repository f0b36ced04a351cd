namespace Velneto.RISr2.velvoNor.Scanning
{
    partial class ScanDocViewer
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlEditorControl;
        private System.Windows.Forms.Button btnReject;
        private System.Windows.Forms.Button btnApprove;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnFitToScreen;
        private System.Windows.Forms.Button btnRotate;
        private System.Windows.Forms.Button btnZoom;
        private System.Windows.Forms.Button btnPan;
        private System.Windows.Forms.Button btnCrop;
        private System.Windows.Forms.Button btnDepeckle;
        private System.Windows.Forms.Button btnRevertImage;
        private System.Windows.Forms.Button btnAutoCrop;
        private System.Windows.Forms.Button btnRemoveNoise;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem approveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rejectToolStripMenuItem;
        private System.Windows.Forms.Button btnResize;
        private Infragistics.Win.Misc.UltraGroupBox gbManualControls;
        private Infragistics.Win.Misc.UltraGroupBox gbAutoControls;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem firstToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previousToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lastToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Panel pnlPDFControl;
        private System.Windows.Forms.Button btnDropPage;
        private Infragistics.Win.Misc.UltraGroupBox ugbAdmin;
        private System.Windows.Forms.Button btnDeleteScan;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            foreach (Bitmap_With_ScanDocKey bitmap in OriginalImageList)
            {
                bitmap.Dispose();
            }
            foreach (Bitmap_With_ScanDocKey bitmap in MultiScanImageList)
            {
                bitmap.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanDocViewer));
            this.pnlEditorControl = new System.Windows.Forms.Panel();
            this.btnReject = new System.Windows.Forms.Button();
            this.btnApprove = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.approveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rejectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlPDFControl = new System.Windows.Forms.Panel();
            this.ugbAdmin = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnDeleteScan = new System.Windows.Forms.Button();
            this.gbAutoControls = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnDropPage = new System.Windows.Forms.Button();
            this.btnAutoCrop = new System.Windows.Forms.Button();
            this.btnDepeckle = new System.Windows.Forms.Button();
            this.btnRemoveNoise = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.gbManualControls = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnFitToScreen = new System.Windows.Forms.Button();
            this.btnRevertImage = new System.Windows.Forms.Button();
            this.btnResize = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCrop = new System.Windows.Forms.Button();
            this.btnZoom = new System.Windows.Forms.Button();
            this.btnPan = new System.Windows.Forms.Button();
            this.btnRotate = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbAdmin)).BeginInit();
            this.ugbAdmin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbAutoControls)).BeginInit();
            this.gbAutoControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbManualControls)).BeginInit();
            this.gbManualControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlEditorControl
            // 
            this.pnlEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEditorControl.Location = new System.Drawing.Point(0, 0);
            this.pnlEditorControl.Name = "pnlEditorControl";
            this.pnlEditorControl.Size = new System.Drawing.Size(820, 478);
            this.pnlEditorControl.TabIndex = 0;
            // 
            // btnReject
            // 
            this.btnReject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReject.Location = new System.Drawing.Point(733, 42);
            this.btnReject.Name = "btnReject";
            this.btnReject.Size = new System.Drawing.Size(75, 23);
            this.btnReject.TabIndex = 1;
            this.btnReject.Text = "Cancel";
            this.btnReject.UseVisualStyleBackColor = true;
            this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
            // 
            // btnApprove
            // 
            this.btnApprove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApprove.Location = new System.Drawing.Point(733, 15);
            this.btnApprove.Name = "btnApprove";
            this.btnApprove.Size = new System.Drawing.Size(75, 23);
            this.btnApprove.TabIndex = 0;
            this.btnApprove.Text = "OK";
            this.btnApprove.UseVisualStyleBackColor = true;
            this.btnApprove.Click += new System.EventHandler(this.btnApprove_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.firstToolStripMenuItem,
            this.previousToolStripMenuItem,
            this.nextToolStripMenuItem,
            this.lastToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(641, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.approveToolStripMenuItem,
            this.rejectToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // approveToolStripMenuItem
            // 
            this.approveToolStripMenuItem.Name = "approveToolStripMenuItem";
            this.approveToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.approveToolStripMenuItem.Text = "OK";
            this.approveToolStripMenuItem.Click += new System.EventHandler(this.approveToolStripMenuItem_Click);
            // 
            // rejectToolStripMenuItem
            // 
            this.rejectToolStripMenuItem.Name = "rejectToolStripMenuItem";
            this.rejectToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.rejectToolStripMenuItem.Text = "Cancel";
            this.rejectToolStripMenuItem.Click += new System.EventHandler(this.rejectToolStripMenuItem_Click);
            // 
            // firstToolStripMenuItem
            // 
            this.firstToolStripMenuItem.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.rewindGray;
            this.firstToolStripMenuItem.Name = "firstToolStripMenuItem";
            this.firstToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.firstToolStripMenuItem.Text = "First";
            this.firstToolStripMenuItem.Click += new System.EventHandler(this.firstToolStripMenuItem_Click);
            // 
            // previousToolStripMenuItem
            // 
            this.previousToolStripMenuItem.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.backGray;
            this.previousToolStripMenuItem.Name = "previousToolStripMenuItem";
            this.previousToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
            this.previousToolStripMenuItem.Text = "Previous";
            this.previousToolStripMenuItem.Click += new System.EventHandler(this.previousToolStripMenuItem_Click);
            // 
            // nextToolStripMenuItem
            // 
            this.nextToolStripMenuItem.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.forwardGray;
            this.nextToolStripMenuItem.Name = "nextToolStripMenuItem";
            this.nextToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.nextToolStripMenuItem.Text = "Next";
            this.nextToolStripMenuItem.Click += new System.EventHandler(this.nextToolStripMenuItem_Click);
            // 
            // lastToolStripMenuItem
            // 
            this.lastToolStripMenuItem.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.fastForwardGray;
            this.lastToolStripMenuItem.Name = "lastToolStripMenuItem";
            this.lastToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.lastToolStripMenuItem.Text = "Last";
            this.lastToolStripMenuItem.Click += new System.EventHandler(this.lastToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlPDFControl);
            this.splitContainer1.Panel1.Controls.Add(this.pnlEditorControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ugbAdmin);
            this.splitContainer1.Panel2.Controls.Add(this.gbAutoControls);
            this.splitContainer1.Panel2.Controls.Add(this.btnLast);
            this.splitContainer1.Panel2.Controls.Add(this.btnNext);
            this.splitContainer1.Panel2.Controls.Add(this.btnPrev);
            this.splitContainer1.Panel2.Controls.Add(this.btnFirst);
            this.splitContainer1.Panel2.Controls.Add(this.btnApprove);
            this.splitContainer1.Panel2.Controls.Add(this.gbManualControls);
            this.splitContainer1.Panel2.Controls.Add(this.btnReject);
            this.splitContainer1.Size = new System.Drawing.Size(820, 554);
            this.splitContainer1.SplitterDistance = 478;
            this.splitContainer1.TabIndex = 2;
            // 
            // pnlPDFControl
            // 
            this.pnlPDFControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPDFControl.Location = new System.Drawing.Point(0, 0);
            this.pnlPDFControl.Name = "pnlPDFControl";
            this.pnlPDFControl.Size = new System.Drawing.Size(820, 478);
            this.pnlPDFControl.TabIndex = 0;
            // 
            // ugbAdmin
            // 
            this.ugbAdmin.Controls.Add(this.btnDeleteScan);
            this.ugbAdmin.Location = new System.Drawing.Point(451, 8);
            this.ugbAdmin.Name = "ugbAdmin";
            this.ugbAdmin.Size = new System.Drawing.Size(72, 61);
            this.ugbAdmin.TabIndex = 19;
            this.ugbAdmin.Text = "Admin";
            // 
            // btnDeleteScan
            // 
            this.btnDeleteScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.btnDeleteScan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDeleteScan.Location = new System.Drawing.Point(15, 21);
            this.btnDeleteScan.Name = "button1";
            this.btnDeleteScan.Size = new System.Drawing.Size(33, 31);
            this.btnDeleteScan.TabIndex = 12;
            this.btnDeleteScan.Tag = "Delete from Database";
            this.btnDeleteScan.UseVisualStyleBackColor = true;
            this.btnDeleteScan.Click += new System.EventHandler(this.btnDeleteScan_Click);
            // 
            // gbAutoControls
            // 
            this.gbAutoControls.Controls.Add(this.btnDropPage);
            this.gbAutoControls.Controls.Add(this.btnAutoCrop);
            this.gbAutoControls.Controls.Add(this.btnDepeckle);
            this.gbAutoControls.Controls.Add(this.btnRemoveNoise);
            this.gbAutoControls.Location = new System.Drawing.Point(287, 8);
            this.gbAutoControls.Name = "gbAutoControls";
            this.gbAutoControls.Size = new System.Drawing.Size(158, 61);
            this.gbAutoControls.TabIndex = 14;
            this.gbAutoControls.Text = "Auto Controls";
            // 
            // btnDropPage
            // 
            this.btnDropPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDropPage.BackgroundImage")));
            this.btnDropPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDropPage.Location = new System.Drawing.Point(121, 23);
            this.btnDropPage.Name = "btnDropPage";
            this.btnDropPage.Size = new System.Drawing.Size(33, 31);
            this.btnDropPage.TabIndex = 11;
            this.btnDropPage.Tag = "Drop Page";
            this.btnDropPage.UseVisualStyleBackColor = true;
            this.btnDropPage.Click += new System.EventHandler(this.btnDropPage_Click);
            // 
            // btnAutoCrop
            // 
            this.btnAutoCrop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAutoCrop.BackgroundImage")));
            this.btnAutoCrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAutoCrop.Location = new System.Drawing.Point(84, 23);
            this.btnAutoCrop.Name = "btnAutoCrop";
            this.btnAutoCrop.Size = new System.Drawing.Size(33, 31);
            this.btnAutoCrop.TabIndex = 10;
            this.btnAutoCrop.Tag = "Auto Crop";
            this.btnAutoCrop.UseVisualStyleBackColor = true;
            this.btnAutoCrop.Click += new System.EventHandler(this.btnAutoCrop_Click);
            // 
            // btnDepeckle
            // 
            this.btnDepeckle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDepeckle.BackgroundImage")));
            this.btnDepeckle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDepeckle.Location = new System.Drawing.Point(6, 23);
            this.btnDepeckle.Name = "btnDepeckle";
            this.btnDepeckle.Size = new System.Drawing.Size(33, 31);
            this.btnDepeckle.TabIndex = 8;
            this.btnDepeckle.Tag = "Despeckle";
            this.btnDepeckle.UseVisualStyleBackColor = true;
            this.btnDepeckle.Click += new System.EventHandler(this.btnDepeckle_Click);
            // 
            // btnRemoveNoise
            // 
            this.btnRemoveNoise.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveNoise.BackgroundImage")));
            this.btnRemoveNoise.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRemoveNoise.Location = new System.Drawing.Point(45, 23);
            this.btnRemoveNoise.Name = "btnRemoveNoise";
            this.btnRemoveNoise.Size = new System.Drawing.Size(33, 31);
            this.btnRemoveNoise.TabIndex = 9;
            this.btnRemoveNoise.Tag = "Remove Noise";
            this.btnRemoveNoise.UseVisualStyleBackColor = true;
            this.btnRemoveNoise.Click += new System.EventHandler(this.btnRemoveNoise_Click);
            // 
            // btnLast
            // 
            this.btnLast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLast.Location = new System.Drawing.Point(687, 41);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(40, 23);
            this.btnLast.TabIndex = 18;
            this.btnLast.Tag = "Last";
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(687, 15);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(40, 23);
            this.btnNext.TabIndex = 17;
            this.btnNext.Tag = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrev.Location = new System.Drawing.Point(641, 15);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(40, 23);
            this.btnPrev.TabIndex = 16;
            this.btnPrev.Tag = "Prev";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFirst.Location = new System.Drawing.Point(641, 41);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(40, 23);
            this.btnFirst.TabIndex = 15;
            this.btnFirst.Tag = "First";
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // gbManualControls
            // 
            this.gbManualControls.Controls.Add(this.btnFitToScreen);
            this.gbManualControls.Controls.Add(this.btnRevertImage);
            this.gbManualControls.Controls.Add(this.btnResize);
            this.gbManualControls.Controls.Add(this.btnPrint);
            this.gbManualControls.Controls.Add(this.btnCrop);
            this.gbManualControls.Controls.Add(this.btnZoom);
            this.gbManualControls.Controls.Add(this.btnPan);
            this.gbManualControls.Controls.Add(this.btnRotate);
            this.gbManualControls.Location = new System.Drawing.Point(3, 8);
            this.gbManualControls.Name = "gbManualControls";
            this.gbManualControls.Size = new System.Drawing.Size(278, 61);
            this.gbManualControls.TabIndex = 13;
            this.gbManualControls.Text = "Manual Controls";
            // 
            // btnFitToScreen
            // 
            this.btnFitToScreen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFitToScreen.BackgroundImage")));
            this.btnFitToScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFitToScreen.Location = new System.Drawing.Point(162, 23);
            this.btnFitToScreen.Name = "btnFitToScreen";
            this.btnFitToScreen.Size = new System.Drawing.Size(33, 31);
            this.btnFitToScreen.TabIndex = 6;
            this.btnFitToScreen.Tag = "Fit To Screen";
            this.btnFitToScreen.UseVisualStyleBackColor = true;
            this.btnFitToScreen.Click += new System.EventHandler(this.btnFitToScreen_Click);
            // 
            // btnRevertImage
            // 
            this.btnRevertImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRevertImage.BackgroundImage")));
            this.btnRevertImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRevertImage.Location = new System.Drawing.Point(201, 23);
            this.btnRevertImage.Name = "btnRevertImage";
            this.btnRevertImage.Size = new System.Drawing.Size(33, 31);
            this.btnRevertImage.TabIndex = 11;
            this.btnRevertImage.Tag = "Revert Image";
            this.btnRevertImage.UseVisualStyleBackColor = true;
            this.btnRevertImage.Click += new System.EventHandler(this.btnRevertImage_Click);
            // 
            // btnResize
            // 
            this.btnResize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnResize.BackgroundImage")));
            this.btnResize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnResize.Location = new System.Drawing.Point(229, 23);
            this.btnResize.Name = "btnResize";
            this.btnResize.Size = new System.Drawing.Size(33, 31);
            this.btnResize.TabIndex = 12;
            this.btnResize.Tag = "Resize";
            this.btnResize.UseVisualStyleBackColor = true;
            this.btnResize.Visible = false;
            this.btnResize.Click += new System.EventHandler(this.btnResize_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPrint.BackgroundImage")));
            this.btnPrint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPrint.Location = new System.Drawing.Point(123, 23);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(33, 31);
            this.btnPrint.TabIndex = 13;
            this.btnPrint.Tag = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click_1);
            // 
            // btnCrop
            // 
            this.btnCrop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCrop.BackgroundImage")));
            this.btnCrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCrop.Location = new System.Drawing.Point(240, 23);
            this.btnCrop.Name = "btnCrop";
            this.btnCrop.Size = new System.Drawing.Size(33, 31);
            this.btnCrop.TabIndex = 0;
            this.btnCrop.Tag = "Crop";
            this.btnCrop.UseVisualStyleBackColor = true;
            this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
            // 
            // btnZoom
            // 
            this.btnZoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnZoom.BackgroundImage")));
            this.btnZoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnZoom.Location = new System.Drawing.Point(84, 23);
            this.btnZoom.Name = "btnZoom";
            this.btnZoom.Size = new System.Drawing.Size(33, 31);
            this.btnZoom.TabIndex = 3;
            this.btnZoom.Tag = "Zoom";
            this.btnZoom.UseVisualStyleBackColor = true;
            this.btnZoom.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // btnPan
            // 
            this.btnPan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPan.BackgroundImage")));
            this.btnPan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPan.Location = new System.Drawing.Point(45, 23);
            this.btnPan.Name = "btnPan";
            this.btnPan.Size = new System.Drawing.Size(33, 31);
            this.btnPan.TabIndex = 1;
            this.btnPan.Tag = "Pan";
            this.btnPan.UseVisualStyleBackColor = true;
            this.btnPan.Click += new System.EventHandler(this.btnPan_Click);
            // 
            // btnRotate
            // 
            this.btnRotate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRotate.BackgroundImage")));
            this.btnRotate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRotate.Location = new System.Drawing.Point(6, 23);
            this.btnRotate.Name = "btnRotate";
            this.btnRotate.Size = new System.Drawing.Size(33, 31);
            this.btnRotate.TabIndex = 5;
            this.btnRotate.Tag = "Rotate";
            this.btnRotate.UseVisualStyleBackColor = true;
            this.btnRotate.Click += new System.EventHandler(this.btnRotate_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "crop.bmp");
            this.imageList1.Images.SetKeyName(1, "crop_active.bmp");
            this.imageList1.Images.SetKeyName(2, "resize.bmp");
            this.imageList1.Images.SetKeyName(3, "resize_active.bmp");
            // 
            // ScanDocViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(820, 554);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(613, 488);
            this.Name = "ScanDocViewer";
            this.ShowInTaskbar = false;
            this.Text = "Document Viewer";
            this.Load += new System.EventHandler(this.ScanDocViewer_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScanDocViewer_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScanDocViewer_KeyDown);
            this.Shown += new System.EventHandler(this.ScanDocViewer_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugbAdmin)).EndInit();
            this.ugbAdmin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbAutoControls)).EndInit();
            this.gbAutoControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbManualControls)).EndInit();
            this.gbManualControls.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

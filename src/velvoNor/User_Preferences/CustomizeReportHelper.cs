using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.User_Preferences
{
    /// <summary>
    /// Chooses which panels the report helper shows and the fonts of its tab names and bodies. The choices
    /// are taken only with OK (OK stays true afterwards); Cancel leaves the last accepted ones.
    /// </summary>
    public class CustomizeReportHelper : Form
    {
        private readonly CheckBox[] mChecks;
        /// <summary>
        /// Slot i holds check box i: the property order 0 to 8 must match the order of the names in
        /// the constructor.
        /// </summary>
        private readonly bool[] mValues = new bool[9];
        private readonly Label lblTabNameFont = new Label { AutoSize = true };
        private readonly Label lblTabBodyFont = new Label { AutoSize = true };
        private Font mTempNameFont, mTempBodyFont;

        public bool OK { get; private set; }
        public bool ReportHelper { get { return mValues[0]; } set { mValues[0] = value; } }
        public bool DecisionTree { get { return mValues[1]; } set { mValues[1] = value; } }
        public bool Reporting { get { return mValues[2]; } set { mValues[2] = value; } }
        public bool ReportingSections { get { return mValues[3]; } set { mValues[3] = value; } }
        public bool SA { get { return mValues[4]; } set { mValues[4] = value; } }
        public bool AT { get { return mValues[5]; } set { mValues[5] = value; } }
        public bool Templates { get { return mValues[6]; } set { mValues[6] = value; } }
        public bool VoiceCommands { get { return mValues[7]; } set { mValues[7] = value; } }
        public bool RadDataWindow { get { return mValues[8]; } set { mValues[8] = value; } }

        public string TabNameFontName { get; set; }
        public float TabNameFontSize { get; set; }
        public FontStyle TabNameFontStyle { get; set; }
        public string TabBodyFontName { get; set; }
        public float TabBodyFontSize { get; set; }
        public FontStyle TabBodyFontStyle { get; set; }
        /// <summary>The tab fonts as shown ("name size").</summary>
        public string TabNameFont { get { return lblTabNameFont.Text; } set { lblTabNameFont.Text = value; } }
        public string TabBodyFont { get { return lblTabBodyFont.Text; } set { lblTabBodyFont.Text = value; } }

        public CustomizeReportHelper()
        {
            Text = "Customize Report Helper";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 330);
            // The order must match the slots of mValues; a tenth name would need a larger mValues,
            // or showing and accepting would index past its end.
            string[] names = { "Report Helper", "Decision Tree", "Reporting", "Reporting Sections", "SA", "AT", "Templates", "Voice Commands", "Radiologist Summary" };
            mChecks = new CheckBox[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Rows are 22 apart, so the ninth box sits at y 186, above the font buttons at
                // 215.
                mChecks[i] = new CheckBox { Text = names[i], Location = new Point(12, 10 + i * 22), AutoSize = true };
                Controls.Add(mChecks[i]);
            }
            Button btnNameFont = new Button { Text = "Tab name font...", Location = new Point(12, 215), Width = 120 };
            Button btnBodyFont = new Button { Text = "Tab body font...", Location = new Point(12, 245), Width = 120 };
            lblTabNameFont.Location = new Point(140, 220);
            lblTabBodyFont.Location = new Point(140, 250);
            btnNameFont.Click += delegate { mTempNameFont = PickFont(mTempNameFont, lblTabNameFont); };
            btnBodyFont.Click += delegate { mTempBodyFont = PickFont(mTempBodyFont, lblTabBodyFont); };
            // Accept runs in the Click handler, before the modal dialog closes with OK.
            Button btnOK = new Button { Text = "OK", Location = new Point(160, 290), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(245, 290), DialogResult = DialogResult.Cancel };
            btnOK.Click += delegate { Accept(); };
            Controls.AddRange(new Control[] { btnNameFont, btnBodyFont, lblTabNameFont, lblTabBodyFont, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // The default style is FontStyle's zero value, Regular.
            TabNameFontName = TabBodyFontName = "Microsoft Sans Serif";
            TabNameFontSize = TabBodyFontSize = 8.25f;
        }

        /// <summary>Drops fonts picked but not accepted: the font buttons start again from the accepted fonts.</summary>
        public void ResetTempFonts()
        {
            // Builds new fonts from the accepted name, size and style.
            mTempNameFont = new Font(TabNameFontName, TabNameFontSize, TabNameFontStyle);
            mTempBodyFont = new Font(TabBodyFontName, TabBodyFontSize, TabBodyFontStyle);
        }

        /// <summary>Each time the dialog comes up it shows the accepted choices.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                for (int i = 0; i < mChecks.Length; i++)
                    mChecks[i].Checked = mValues[i];
                // The temporary fonts are built only on the first showing. A font picked on a
                // cancelled showing is still offered next time unless ResetTempFonts is called
                // first.
                if (mTempNameFont == null) ResetTempFonts();
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Returns the current font when the font dialog is cancelled; the label changes only on
        /// OK, e.g. to "Arial 10".
        /// </summary>
        private static Font PickFont(Font current, Label shown)
        {
            using (FontDialog fd = new FontDialog { Font = current, ShowEffects = false })
            {
                if (fd.ShowDialog() != DialogResult.OK) return current;
                shown.Text = fd.Font.Name + " " + fd.Font.Size;
                return fd.Font;
            }
        }

        private void Accept()
        {
            for (int i = 0; i < mChecks.Length; i++)
                mValues[i] = mChecks[i].Checked;
            // The temporary fonts are never null here, because they are built when the dialog is
            // first shown.
            TabNameFontName = mTempNameFont.Name; TabNameFontSize = mTempNameFont.Size; TabNameFontStyle = mTempNameFont.Style;
            TabBodyFontName = mTempBodyFont.Name; TabBodyFontSize = mTempBodyFont.Size; TabBodyFontStyle = mTempBodyFont.Style;
            // OK is never set back to false, so it tells whether any showing was accepted.
            OK = true;
        }
    }
}

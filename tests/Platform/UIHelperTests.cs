/*
 * Covers assorted UI helpers under chosen cultures and a Windows Forms message loop. These are
 * DateTimeUtil's time formats and its 12/24-hour conversion, the modal progress bar's completion
 * and closed event, the multi-select control moving a chosen row, and ErrorProviderFixed's
 * long-duration error. InCulture swaps the thread culture for one call and restores it in finally.
 * The progress-bar test installs PostToControl as the synchronization context, so posted work runs
 * on the bar's thread through BeginInvoke.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Controls.MultiSelect;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Platform
{
    public class UIHelperTests
    {
        /// <summary>
        /// The formats depend on CurrentCulture, so each assertion runs under a named culture. The
        /// earlier culture comes back even if f throws.
        /// </summary>
        private static T InCulture<T>(string name, Func<T> f)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try { return f(); }
            finally { Thread.CurrentThread.CurrentCulture = saved; }
        }

        [Fact]
        public void TimeFormatsFollowTheCulturesHourStyle()
        {
            // en-US gives a 12-hour pattern with AM/PM, while de-DE gives a 24-hour pattern with
            // two-digit hours.
            Assert.Equal("h:mm tt", InCulture("en-US", DateTimeUtil.GetSystemTimeFormatString));
            Assert.Equal("HH:mm", InCulture("de-DE", DateTimeUtil.GetSystemTimeFormatString));
            // The {LOC} and {date} markers pass through into the mask, and en-US input uses
            // two-digit hours.
            Assert.Equal("{LOC}{date} hh:mm tt", InCulture("en-US", () => DateTimeUtil.DateTimeInputMaskFormat("")));
            Assert.Equal("{LOC}hh:mm", InCulture("de-DE", () => DateTimeUtil.TimeInputMaskFormat("")));
            Assert.Equal("HH:mm", InCulture("de-DE", () => DateTimeUtil.TimeMaskFormat("")));
        }

        [Fact]
        public void LocalTimeKeepsNoonAndMidnightApart()
        {
            // "14:30:00" becomes "02:30 PM": 14 - 12 = 2, with a leading zero.
            Assert.Equal("02:30 PM", InCulture("en-US", () => DateTimeUtil.ConvertToLocalTime("14:30:00")));
            // An empty input yields noon, "12:00 PM".
            Assert.Equal("12:00 PM", InCulture("en-US", () => DateTimeUtil.ConvertToLocalTime("")));
            // Hour 0 becomes 12 AM, so "0:05:00" gives "12:05 AM".
            Assert.Equal("12:05 AM", InCulture("en-US", () => DateTimeUtil.ConvertToLocalTime("0:05:00")));
            // In en-GB, 12:15 PM stays at hour 12 and 12:15 AM becomes hour 0, so noon and
            // midnight are not swapped.
            Assert.Equal("12:15", InCulture("en-GB", () => DateTimeUtil.ConvertToLocalTime("12:15 PM")));
            Assert.Equal("0:15", InCulture("en-GB", () => DateTimeUtil.ConvertToLocalTime("12:15 AM")));
            Assert.Equal("14:15", InCulture("en-GB", () => DateTimeUtil.ConvertToLocalTime("2:15 PM")));
        }

        private sealed class PostToControl : SynchronizationContext
        {
            private readonly Control control;
            public PostToControl(Control control) { this.control = control; }
            /// <summary>
            /// Only Post is overridden. BeginInvoke queues the callback on the control's thread,
            /// which needs the control's handle to exist when work is posted.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { control.BeginInvoke(d, state); }
        }

        [Fact]
        public void ProgressBarTicksPerItemAndClosesWithItsArgumentOnceTheWorkIsDone()
        {
            // {0} and {1} take the count done and the total, so the label should end at "10 of
            // 10". ProgressBarClosedArgs is handed back as e.Argument when the bar closes.
            var bar = new ProgressBarModal("Sending", "{0} of {1}", true, 10, 100) { ProgressBarClosedArgs = "batch 1" };
            object closedWith = null;
            bar.ProgressBarClosed += (s, e) => closedWith = e.Argument;
            var done = new System.Windows.Forms.Timer { Interval = 50 };
            // done stops itself before it reports, so it fires once, 50 ms after Shown, and
            // completes the work with false.
            done.Tick += delegate { done.Stop(); bar.RunWorkerCompleted(false); };
            var guard = new System.Windows.Forms.Timer { Interval = 20000 };   // a bar that never closes fails the test, not hangs it
            guard.Tick += delegate { guard.Stop(); bar.RunWorkerCompleted(true); };
            // The timers start only once the bar is shown, so their ticks run inside ShowDialog's
            // message loop.
            bar.Shown += delegate { done.Start(); guard.Start(); };
            // Shown as the host shows it, from a Windows Forms thread: the bar's worker reports back on it.
            // (Mono's WindowsFormsSynchronizationContext posts to the first thread that made one, which
            // need not be this test's, so the context here posts to the bar's own thread.)
            SynchronizationContext saved = SynchronizationContext.Current;
            // The context is set before ShowDialog, so any code that captures Current while the
            // bar runs gets this one.
            SynchronizationContext.SetSynchronizationContext(new PostToControl(bar));
            try { bar.ShowDialog(); }
            finally { SynchronizationContext.SetSynchronizationContext(saved); guard.Dispose(); }
            Assert.Equal("batch 1", closedWith);
            Assert.Equal("10 of 10", bar.Controls.Find("labelProgress", true)[0].Text);
        }

        [Fact]
        public void MultiSelectMovesTheChosenRowsToTheSelectedList()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ris-ms-" + Guid.NewGuid().ToString("N"));
            // A temp data folder holding an empty OrganizationStructure dataset with its schema is
            // set as RIS_DATA_FOLDER before the control is made.
            System.IO.Directory.CreateDirectory(folder);
            var orgs = new Velneto.RISr2.Datastore.WebReference.OrganizationStructure();
            orgs.WriteXml(System.IO.Path.Combine(folder, orgs.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", folder);
            DataTable items = new DataTable();
            items.Columns.Add("NAME");
            items.Columns.Add("ORG_STRUCTURE", typeof(decimal));
            foreach (string n in new[] { "CT", "MR", "US" }) items.Rows.Add(n, 1m);
            var control = new MultiSelectControlExtendedColumns();
            using (var form = new Form())
            {
                form.Controls.Add(control);
                form.Show();
                // The items are bound after the form is shown, so the grids are filled on a live
                // control.
                control.DataSource = items;
                var available = control.GetAvailableUltraGrid;
                available.ClearSelection();
                // Row 1 of the available grid is "MR". The selection is cleared first, so only
                // that row is moved when Add is clicked.
                available.Rows[1].Selected = true;
                ((Button)control.Controls.Find("btnAdd", true)[0]).PerformClick();
            }
            Assert.Equal(new[] { "MR" }, control.SelectedItems.Rows.Cast<DataRow>().Select(r => (string)r["NAME"]));
            // Moving a row to the selected list leaves the source table with all three rows.
            Assert.Equal(3, items.Rows.Count);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", null);
            System.IO.Directory.Delete(folder, true);
        }

        [Fact]
        public void LongDurationErrorIsSetAndClearedUnderMono()
        {
            using (var form = new Form())
            using (var provider = new ErrorProviderFixed(form))
            {
                var box = new TextBox();
                form.Controls.Add(box);
                form.Show();
                // The long-duration setter must still make GetError return the text, and setting
                // "" clears it again.
                provider.SetErrorLongDuration(box, "Must have a digit");
                Assert.Equal("Must have a digit", provider.GetError(box));
                provider.SetErrorLongDuration(box, "");
                Assert.Equal("", provider.GetError(box));
            }
        }
    }
}

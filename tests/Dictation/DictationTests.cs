/*
 * Drives the dictation recorder through its WinForms panel, its remote and the bare engine, using
 * the mciRecordingSystem device and temporary wave files. The helpers open a recorder the way the
 * host does and record by polling update() every 100 ms, as the control's timer would. A UI timer
 * catches any modal message box an action shows. Since Thread.Sleep sets the pace, recorded
 * lengths are checked against ranges, or against what update() reported, rather than fixed values.
 * Lengths and positions are in milliseconds: 500 ms of recording is expected to add 400 to 900.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Velneto.RISr2.DictationControl;
using Xunit;

namespace RIS.Tests.Dictation
{
    /// <summary>
    /// Joins the collection defined in WorklistData, whose tests all point the same data folder
    /// setting at their own folders.
    /// </summary>
    [Collection("RIS data folder")]   // the recorder logs and reads the user's preferences
    public class DictationTests
    {
        /// <summary>
        /// A GUID in the name gives every test its own file, so nothing is left over from an
        /// earlier run.
        /// </summary>
        static string NewFile() => Path.Combine(Path.GetTempPath(), "dictation-" + Guid.NewGuid().ToString("N") + ".wav");

        /// <summary>A recorder set up as the host does: the device handed in, a file opened, recording allowed.</summary>
        static SoundRecorder Open(SoundRecorder r, string file)
        {
            r.recordingSystem = new mciRecordingSystem();
            // All three flags are set so that record, append and overwrite are not refused by the
            // recorder's own checks.
            r.allowRecording = r.allowAppending = r.allowOverwritting = true;
            r.open(file, "dictation");
            // The tests read streamLength, position and the flags only after an update(), so this
            // one makes them reflect the freshly opened file.
            r.update();
            return r;
        }

        /// <summary>Records for about the given time, polling as the control's timer does.</summary>
        static int Record(SoundRecorder r, int ms)
        {
            int before = r.streamLength;
            r.record();
            // Polls once per whole 100 ms, so 500 gives 5 polls and anything under 100 gives none,
            // only the stop.
            for (int i = 0; i < ms / 100; i++) { Thread.Sleep(100); r.update(); }
            r.stop();
            r.update();
            // Net growth of the stream, not time elapsed; in overwrite mode this can be less than
            // what was spoken.
            return r.streamLength - before;
        }

        /// <summary>Runs the action and returns the text of the message box it shows (closing it), or null.</summary>
        static string MessageShownBy(Action action)
        {
            string text = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // A Forms timer ticks on this thread's message loop, which a modal box keeps running
            // while action() blocks, so the tick can read the box and close it.
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null) return;
                timer.Stop();
                // Joins the texts of the box's direct controls with "|"; the tests check the
                // message with Contains.
                text = string.Join("|", box.Controls.Cast<Control>().Select(c => c.Text));
                box.Close();
            };
            timer.Start();
            action();
            // Lets a tick that is still pending run before the timer is disposed.
            Application.DoEvents();
            timer.Dispose();
            return text;
        }

        [Fact]
        public void DictationPanelRecordsSavesReopensPlaysAndSeeks()
        {
            string file = NewFile();
            using (var form = new Form())
            {
                var ui = new SoundRecorderUI();
                form.Controls.Add(ui);
                form.Show();
                SoundRecorder r = Open(ui.SoundRecorder, file);
                Assert.False(r.isPlayable);

                int recorded = Record(r, 500);
                Assert.InRange(recorded, 400, 900);
                Assert.True(r.isDirty());
                long code = 0; string error = "";
                Assert.True(r.save(ref code, ref error));
                Assert.False(r.isDirty());
                r.close("dictation");
                // Closing resets the length to 0, so the check at reopen proves that save wrote
                // the audio.
                Assert.Equal(0, r.streamLength);

                r.open(file, "dictation");
                r.update();
                Assert.Equal(recorded, r.streamLength);
                Assert.Equal(16000, r.samplespersec);
                r.play();
                Thread.Sleep(200);
                r.update();
                Assert.True(r.isPlaying);
                // After 200 ms of playback the position must be at least 100 and not past the end.
                Assert.InRange(r.position, 100, recorded);
                r.seekToPos(100);
                r.update();
                // Seeking while playing stops playback as well as moving the position.
                Assert.Equal((100, false), (r.position, r.isPlaying));
                Assert.Throws<ArgumentOutOfRangeException>(() => r.seekToPos(recorded + 1));

                r.seekStart(SeekDirection.FWD);   // the device is stepped one second a tick, up to the end
                // Waits up to 50 ticks of 10 ms for the forward wind to reach the end and stop on
                // its own.
                for (int i = 0; i < 50 && r.seekDirection != SeekDirection.NOTSEEKING; i++) { Thread.Sleep(10); Application.DoEvents(); }
                r.seekStop(SeekDirection.FWD);
                Assert.Equal(recorded, r.position);

                int appended = r.streamLength;
                r.seekToPos(0);
                // Appending from position 0 still adds at the end: the length grows and the
                // position ends on it.
                r.append();
                Thread.Sleep(300);
                r.stop();
                r.update();
                Assert.True(r.streamLength > appended);
                Assert.Equal(r.streamLength, r.position);
                Application.DoEvents();
                // Label format for lengths under 10 s, e.g. streamLength 1234 gives "00:01.23".
                Assert.Equal("00:0" + r.streamLength / 1000 + "." + (r.streamLength % 1000 / 10).ToString("00"), LabelText(ui, "lblTimeLength"));
            }
        }

        /// <summary>
        /// Find searches nested controls, and Single demands exactly one match.
        /// </summary>
        static string LabelText(Control c, string name) => c.Controls.Find(name, true).Single().Text;

        [Fact]
        public void HeldRewindWindsStepByStepUntilReleasedAndThenStops()
        {
            using (var form = new Form())
            {
                var ui = new SoundRecorderUI();
                form.Controls.Add(ui);
                form.Show();
                SoundRecorder r = Open(ui.SoundRecorder, NewFile());
                Record(r, 600);
                // Sets the step of each wind tick to 10.
                r.seekChange = 10;
                r.seekToPos(550);
                r.update();
                r.seekStart(SeekDirection.RWD);   // the button is held: a step a tick of the winding speed
                // Holds rewind until the position falls to 300 or below, or 300 ticks have passed.
                for (int i = 0; i < 300 && r.position > 300; i++) { Thread.Sleep(10); Application.DoEvents(); }
                r.seekStop(SeekDirection.RWD);    // released
                int released = r.position;
                Assert.InRange(released, 1, 300);
                for (int i = 0; i < 10; i++) { Thread.Sleep(30); Application.DoEvents(); }
                // After release the position must not move on and the recorder must report no
                // seek.
                Assert.Equal((released, SeekDirection.NOTSEEKING), (r.position, r.seekDirection));
                // The private seek timer is read by reflection to confirm that it was stopped, not
                // just ignored.
                var timer = (System.Timers.Timer)typeof(SoundRecorder).GetField("mSeekTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(r);
                Assert.False(timer.Enabled);
            }
        }

        [Fact]
        public void RemoteButtonsDriveTheSameRecorderAndShowItsState()
        {
            using (var form = new Form())
            {
                var ui = new SoundRecorderUI();
                var remote = new SoundRecorderRemote();
                form.Controls.Add(ui);
                form.Controls.Add(remote);
                remote.DictationControl = ui;
                form.Show();
                SoundRecorder r = Open(ui.SoundRecorder, NewFile());
                Button Btn(string name) => (Button)remote.Controls.Find(name, true).Single();

                Assert.True(Btn("btnRec").Enabled);
                // Play stays disabled while the file has no audio.
                Assert.False(Btn("btnPlay").Enabled);
                Btn("btnRec").PerformClick();
                Thread.Sleep(300);
                r.update();
                Assert.True(r.isRecording);
                Btn("btnStop").PerformClick();
                r.update();
                Assert.False(r.isRecording);
                Assert.True(Btn("btnPlay").Enabled);
                Btn("btnRwdStart").PerformClick();
                // The rewind-to-start button moves the position to 0 at once, with no winding.
                Assert.Equal(0, r.position);
                Btn("btnPlay").PerformClick();
                r.update();
                Assert.True(r.isPlaying);
                remote.DisableTrckBar();             // speech recording
                r.update();
                Assert.False(remote.Controls.Find("trackBar1", true).Single().Enabled);

                remote.DictationControl = null;      // the panel keeps refreshing without a remote
                r.stop();
                r.update();
                Assert.True(ui.Controls.Find("btnPlay", true).Single().Enabled);
            }
        }

        [Fact]
        public void TimeDisplayShowsMinutesSecondsAndHundredths_WithHoursFromOneHourOn()
        {
            var remote = new SoundRecorderRemote();
            // 3723450 ms is 1 h 2 min 3.45 s, so the position shows an hours field; 59990 ms is
            // under an hour, so the length does not.
            remote.RefreshRemote(true, true, true, true, true, false, 3723450, 59990, RecordMode.Insert);
            Assert.Equal("01:02:03.45", LabelText(remote, "lblTimePos"));
            Assert.Equal("00:59.99", LabelText(remote, "lblTimeLength"));
        }

        [Fact]
        public void InsertInsideTheUserSegmentGrowsIt_RecordingBeforeItShiftsIt()
        {
            SoundRecorder r = Open(new SoundRecorder(null), NewFile());
            Record(r, 600);
            r.userSegment = new Segment(100, 400);
            r.seekToPos(200);
            int grown = Record(r, 300);
            Assert.True(grown > 0);
            // Recording at 200, inside 100..400, moves only the end, by the amount recorded.
            Assert.Equal((100, 400 + grown), (r.userSegment.start, r.userSegment.end));

            r.seekToPos(50);
            int shift = Record(r, 300);
            // Recording at 50, before the segment, shifts both bounds by the amount recorded: with
            // grown and shift both 300, 100..700 becomes 400..1000.
            Assert.Equal((100 + shift, 400 + grown + shift), (r.userSegment.start, r.userSegment.end));
        }

        [Fact]
        public void OverwriteReplacesTheUserSegment_OrTheAudioBeforeIt()
        {
            SoundRecorder r = Open(new SoundRecorder(null), NewFile());
            r.allowOverwritting = false;
            // Without allowOverwritting the toggle stays in Insert; with it, the mode switches to
            // Overwrite.
            r.toggleRecordMode();
            Assert.Equal(RecordMode.Insert, r.recordMode);
            r.allowOverwritting = true;
            r.toggleRecordMode();
            Assert.Equal(RecordMode.Overwrite, r.recordMode);

            // Back to Insert so that the 1000 ms base recording only adds audio.
            r.toggleRecordMode();
            Record(r, 1000);
            int length = r.streamLength;
            r.toggleRecordMode();
            r.userSegment = new Segment(300, 600);
            r.seekToPos(400);
            // Recording inside the segment first removes all of it: with 320 ms spoken, net growth
            // is 20, the segment becomes 300..620 and the length 1020.
            int recorded = Record(r, 300) + 300;   // the segment's 300 ms went first
            Assert.Equal((300, 300 + recorded), (r.userSegment.start, r.userSegment.end));
            Assert.Equal(length - 300 + recorded, r.streamLength);

            int start = r.userSegment.start, end = r.userSegment.end;
            r.seekToPos(100);
            int net = Record(r, 300);                 // 100..start deleted, then recorded
            // Recording at 100 deletes 100..start first, so the speech length is the net growth
            // plus that gap; with start 300 and net 20 it is 220, and the segment moves to 320.
            int rec = net + (start - 100);
            Assert.Equal((100 + rec, 100 + rec + (end - start)), (r.userSegment.start, r.userSegment.end));
        }

        [Fact]
        public void RecordingInsideTheLockIsRefused()
        {
            SoundRecorder r = Open(new SoundRecorder(null), NewFile());
            Record(r, 400);
            int length = r.streamLength;
            r.lockDictation();
            // lockDictation locks the whole recording, from 0 to its current length.
            Assert.Equal((0, length, true), (r.segmentLock.start, r.segmentLock.end, r.segmentLock.locked));
            r.seekToPos(100);
            Assert.Contains("This segment is locked", MessageShownBy(r.record));
            r.update();
            // The refused recording must leave the stream unchanged.
            Assert.Equal((false, length), (r.isRecording, r.streamLength));

            r.unlockDictation();
            Assert.Null(MessageShownBy(r.record));
            r.stop();
        }

        [Fact]
        public void EngineCanBeClearedOrSwapped_ClearDoesNotStartPlaying()
        {
            var r = new SoundRecorder(null);
            // Cleared first, so that Open hands the recorder its device.
            r.recordingSystem = null;                  // before any device was set
            Open(r, NewFile());
            Record(r, 300);
            r.play();
            // Clearing empties the stream and stops playback rather than resuming it.
            r.clear();
            Assert.Equal((false, 0, 0), (r.isPlaying, r.streamLength, r.position));

            var old = r.recordingSystem;
            r.recordingSystem = new mciRecordingSystem();
            // After the swap, closing the old device must not close the recorder.
            old.close("dictation");                      // the old device no longer reaches the recorder
            Assert.True(r.isOpened);
        }
    }
}

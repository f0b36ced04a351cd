// Stand-in for the MCI sound-device engine behind DictationControl.IRecordingSystem, which needs a
// Windows sound card. It keeps the audio as PCM in memory, reads and writes it as a WAV file, and
// moves position and length on in real time while it plays or records. It has no microphone, so
// what it records is silence.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Velneto.RISr2.DictationControl
{
    public class mciRecordingSystem : IRecordingSystem
    {
        private enum Mode { Idle, Play, Insert, Overwrite }

        private readonly object mLock = new object();
        private readonly Stopwatch mClock = Stopwatch.StartNew();
        private List<byte> mAudio = new List<byte>();
        private RecordingFormat mFormat = NewFormat(16000, 16, 1);
        private Mode mMode = Mode.Idle;
        private int mPos;          // bytes
        private long mOpStartMs;   // clock when the running play or record began
        private int mOpDone;       // bytes the running play or record has covered so far
        private bool mDirty;
        private string mAlias = "";

        private static RecordingFormat NewFormat(int aRate, int aBits, int aChannels)
        {
            return new RecordingFormat { SamplesPerSecond = aRate, BitsPerSample = aBits, Channels = aChannels, Format = "pcm" };
        }

        private int BlockAlign => Math.Max(1, mFormat.Channels * mFormat.BitsPerSample / 8);
        private int ByteRate => mFormat.SamplesPerSecond * BlockAlign;
        private int ToMs(int aBytes) => (int)((long)aBytes * 1000 / ByteRate);
        private int ToBytes(long aMs) => (int)(aMs * ByteRate / 1000) / BlockAlign * BlockAlign;

        /// <summary>Brings a running play or record up to the present moment.</summary>
        private void Advance()
        {
            if (mMode == Mode.Idle)
                return;
            int target = ToBytes(mClock.ElapsedMilliseconds - mOpStartMs);
            int n = target - mOpDone;
            mOpDone = target;
            if (mMode == Mode.Play)
            {
                mPos = Math.Min(mPos + n, mAudio.Count);
                if (mPos == mAudio.Count)
                    SetMode(Mode.Idle);
                return;
            }
            byte silence = (byte)(mFormat.BitsPerSample == 8 ? 128 : 0);
            int overwritten = mMode == Mode.Overwrite ? Math.Min(n, mAudio.Count - mPos) : 0;
            for (int i = 0; i < overwritten; i++)
                mAudio[mPos + i] = silence;
            var added = new byte[n - overwritten];
            if (silence != 0)
                for (int i = 0; i < added.Length; i++) added[i] = silence;
            mAudio.InsertRange(mPos + overwritten, added);
            mPos += n;
            mDirty |= n > 0;
        }

        private void SetMode(Mode aMode)
        {
            mMode = aMode;
            mOpStartMs = mClock.ElapsedMilliseconds;
            mOpDone = 0;
            SetRecordingState(aMode == Mode.Idle ? RecordingState.Idle : aMode == Mode.Play ? RecordingState.Playing : RecordingState.Recording);
        }

        private void Start(Mode aMode)
        {
            lock (mLock)
            {
                Advance();
                if (aMode == Mode.Play && mPos >= mAudio.Count)
                    return;
                SetMode(aMode);
            }
            if (aMode == Mode.Play) RaiseOnPlayEvent(); else RaiseOnRecordEvent();
        }

        public override void initialize()
        {
            lock (mLock) SetMode(Mode.Idle);
        }

        public override int getStreamLength(string aAlias)
        {
            lock (mLock) { Advance(); return ToMs(mAudio.Count); }
        }

        public override int getStreamPosition(string aAlias)
        {
            lock (mLock) { Advance(); return ToMs(mPos); }
        }

        public override bool isDirty(string aAlias) { lock (mLock) { Advance(); return mDirty; } }

        public override bool isAudioChanged(string aAlias) => isDirty(aAlias);

        public override bool isStopped() { lock (mLock) { Advance(); return mMode == Mode.Idle; } }

        public override void setRecordingFormat(string aAlias, RecordingFormat aRecordingFormat)
        {
            lock (mLock) mFormat = NewFormat(aRecordingFormat.SamplesPerSecond, aRecordingFormat.BitsPerSample, aRecordingFormat.Channels);
        }

        public override RecordingFormat getRecordingFormat(string aAlias)
        {
            lock (mLock) return NewFormat(mFormat.SamplesPerSecond, mFormat.BitsPerSample, mFormat.Channels);
        }

        /// <summary>Reads a PCM WAV file: its fmt chunk gives the format, its data chunk the audio.</summary>
        public override void open(string aFilename, string aAlias)
        {
            byte[] file = File.ReadAllBytes(aFilename);
            if (file.Length < 12 || Encoding.ASCII.GetString(file, 0, 4) != "RIFF" || Encoding.ASCII.GetString(file, 8, 4) != "WAVE")
                throw new InvalidDataException(aFilename + " is not a WAV file");
            RecordingFormat format = null;
            List<byte> audio = null;
            for (int at = 12; at + 8 <= file.Length;)
            {
                string id = Encoding.ASCII.GetString(file, at, 4);
                int size = Math.Min(BitConverter.ToInt32(file, at + 4), file.Length - at - 8);
                if (id == "fmt " && BitConverter.ToInt16(file, at + 8) == 1)
                    format = NewFormat(BitConverter.ToInt32(file, at + 12), BitConverter.ToInt16(file, at + 22), BitConverter.ToInt16(file, at + 10));
                else if (id == "data")
                    audio = new List<byte>(new ArraySegment<byte>(file, at + 8, size));
                at += 8 + size + (size & 1);
            }
            if (format == null || audio == null)
                throw new InvalidDataException(aFilename + " holds no PCM audio");
            lock (mLock)
            {
                mFormat = format;
                mAudio = audio;
                mPos = 0;
                mDirty = false;
                mAlias = aAlias;
                SetMode(Mode.Idle);
            }
            RaiseOnOpenEvent();
        }

        public override void openNew(string aFilename, string aAlias)
        {
            lock (mLock)
            {
                mAudio = new List<byte>();
                mPos = 0;
                mDirty = false;
                mAlias = aAlias;
                SetMode(Mode.Idle);
            }
            RaiseOnOpenEvent();
        }

        public override void close(string aAlias)
        {
            lock (mLock)
            {
                SetMode(Mode.Idle);
                mAudio = new List<byte>();
                mPos = 0;
                mDirty = false;
                mAlias = "";
            }
            RaiseOnCloseEvent();
        }

        public override void save(string filename, string aAlias)
        {
            lock (mLock)
            {
                Advance();
                WriteWav(filename);
                mDirty = false;
            }
            RaiseOnSaveEvent();
        }

        private void WriteWav(string aFilename)
        {
            using (var w = new BinaryWriter(File.Create(aFilename)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + mAudio.Count);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)mFormat.Channels);
                w.Write(mFormat.SamplesPerSecond);
                w.Write(ByteRate);
                w.Write((short)BlockAlign);
                w.Write((short)mFormat.BitsPerSample);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(mAudio.Count);
                w.Write(mAudio.ToArray());
            }
        }

        public override void play(string aAlias) => Start(Mode.Play);

        public override void record(string aAlias) => Start(Mode.Insert);

        public override void overwrite(string aAlias) => Start(Mode.Overwrite);

        /// <summary>Ends a play or record; the position has moved, so a seek is reported after the stop.</summary>
        public override void stop(string aAlias)
        {
            lock (mLock)
            {
                Advance();
                SetMode(Mode.Idle);
            }
            RaiseOnStopEvent();
            RaiseOnSeekEvent();
        }

        /// <summary>A seek ends any play or record, as on the sound device; the caller reports it.</summary>
        public override void seekToPos(int aPos, string aAlias)
        {
            lock (mLock)
            {
                Advance();
                SetMode(Mode.Idle);
                mPos = Math.Max(0, Math.Min(ToBytes(aPos), mAudio.Count));
            }
        }

        public override void rewind(string aAlias) => seekToPos(getStreamPosition(aAlias) - 1000, aAlias);

        public override void fastForward(string aAlias) => seekToPos(getStreamPosition(aAlias) + 1000, aAlias);

        public override void clear(string aAlias)
        {
            lock (mLock)
            {
                SetMode(Mode.Idle);
                mDirty |= mAudio.Count > 0;
                mAudio.Clear();
                mPos = 0;
            }
            RaiseOnClearEvent();
        }

        public override void delete(string aAlias, int aStartPosition, int aEndPosition)
        {
            lock (mLock)
            {
                Advance();
                int start = Math.Max(0, Math.Min(ToBytes(aStartPosition), mAudio.Count));
                int end = Math.Max(start, Math.Min(ToBytes(aEndPosition), mAudio.Count));
                mAudio.RemoveRange(start, end - start);
                mPos = mPos >= end ? mPos - (end - start) : Math.Min(mPos, start);
                mDirty |= end > start;
            }
            RaiseOnLenghChangeEvent();
        }

        /// <summary>No sound card to set up and no speech profile to train.</summary>
        public override void StartAudioWizard() { }

        public override void StartInitialTraining() { }

        /// <summary>One entry: the (simulated) sound device is present.</summary>
        public override bool[] DependencyCheck() => new[] { true };

        /// <summary>Dictation starts on a new, empty stream under the alias.</summary>
        public override void ActivateDictation(string aAlias, decimal aStatusKey, string aReportFormat)
        {
            openNew("", aAlias);
            RaiseActivateDictationCompleteEvent();
        }

        /// <summary>There is no speech server to hand dictations to; the stream is dropped.</summary>
        public override void DeactivateDictation() => close(mAlias);

        /// <summary>Writes the current audio as &lt;alias&gt;.wav into the directory.</summary>
        public override bool WriteRecovery(string recoveryDir)
        {
            lock (mLock)
            {
                if (mAlias == "")
                    return false;
                Advance();
                WriteWav(Path.Combine(recoveryDir, mAlias + ".wav"));
                return true;
            }
        }
    }
}

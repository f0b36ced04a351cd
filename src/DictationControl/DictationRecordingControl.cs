using System ;
using System.Data ;
using System.Windows.Forms ;
using System.IO ;
using System.Timers ;

namespace Velneto.RISr2.DictationControl
{
    /// <summary>
    /// This interface is exposed to allow universal dictation control capability.
    /// The object will be mentioned in this class to aid in setting the recording system 
    /// settings and playback system settings.
    /// </summary>
    public abstract class IRecordingSystem 
    {
        /// <summary>
        /// Invalid is 0, the default for this enum. It is the value of State and PreviousState
        /// until SetRecordingState is first called.
        /// </summary>
        public enum RecordingState: int
        {
            /// <summary>
            /// Return an invalid state.
            /// </summary>
            Invalid = 0,

            /// <summary>
            /// Denotes the recording system to be in idle state.
            /// </summary>
            Idle,
            /// <summary>
            /// Denotes the recording system to be in playing state.
            /// </summary>
            Playing,
            /// <summary>
            /// Denotes the recording system to be in recording state.
            /// </summary>
            Recording,
            /// <summary>
            /// Denotes the recording system to be in stopping state.
            /// </summary>
            Stopping,
            /// <summary>
            /// Denotes the recording system to be in Winding state.
            /// </summary>
            Winding,
            /// <summary>
            /// Denotes the recording system to be in VORStop state.
            /// </summary>
            VORStop
        }
        /// <summary>
        /// Stores the current state of the recording system;
        /// </summary>
        private RecordingState _RecordingState = RecordingState.Invalid ; 
        /// <summary>
        /// Stores the prev state of the recording system;
        /// </summary>
        private RecordingState _PreviousRecordingState = RecordingState.Invalid ; 
  
        /// <summary>
        /// These are parameterless notifications. Handlers learn about the new state by reading
        /// State or the stream getters.
        /// </summary>
        public delegate void RecordingSystemEvents();
        /// <summary>
        /// The int carries an error code chosen by the derived recorder.
        /// </summary>
        public delegate void RecordingSystemErrors(object sender,int i);
        /// <summary>
        /// The two values are, in order, the global signal level and the VOR level, as passed by
        /// RaiseOnSetVolumeEvent.
        /// </summary>
        public delegate void SetVolumeEventHandler(int a,int b) ;
        /// <summary>
        /// This is used for tone, playback speed and winding speed, whose values fit in a short
        /// after clamping.
        /// </summary>
        public delegate void Int16EventHandler(short value) ;
        public delegate void Int32EventHandler(int value) ;

        public bool SingleProcessorAffinity; //whether to set the cpu affinaty to 1
        /// <summary>
        /// Initializer of the system. This initializes the system for the further process 
        /// to take place.
        /// </summary>
        public abstract void initialize();

        /// <summary>
        /// Returns the length of the stream
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract int getStreamLength(string aAlias) ;

        /// <summary>
        /// Returns stream position
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract int getStreamPosition(string aAlias) ;
        
        /// <summary>
        /// Checks if the system has been manually modified.
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract bool isDirty(string aAlias) ;

        /// <summary>
        /// Checks if the system has any changes to audio.
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract bool isAudioChanged(string aAlias) ;

        /// <summary>
        /// Checks if the system is stopped
        /// </summary>
        public abstract bool isStopped() ;

        /// <summary>
        /// Change the parameters of the recording
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void setRecordingFormat(string aAlias,RecordingFormat aRecordingFormat) ;
        
        /// <summary>
        /// Set parameters of recording
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract RecordingFormat getRecordingFormat(string aAlias) ;


        /// <summary>
        /// Add events to call based on the events in playback system
        ///    The events should call the applicable event handler according to the situation.
        /// </summary>
        public event RecordingSystemEvents OnOpen ;
        public event RecordingSystemEvents OnClose ;
        public event RecordingSystemEvents OnSave ;
        public event RecordingSystemEvents OnStop ;
        public event RecordingSystemEvents OnPlay ;
        public event RecordingSystemEvents OnRecord ;
        public event RecordingSystemEvents OnSeek ;
        public event RecordingSystemEvents OnLengthChange ;
        public event RecordingSystemErrors OnError ;
        /// <summary>
        /// These events are static. A handler added here receives changes from every recorder
        /// instance and stays attached until it is removed.
        /// </summary>
        public static event SetVolumeEventHandler OnSetVolume ;
        public static event Int16EventHandler OnToneChange ;
        public static event Int16EventHandler OnPlaybackSpeedChange ;
        public static event Int16EventHandler OnWindingSpeedChange ;
        public static event Int32EventHandler OnAutoBackspaceIntrevalChange ;
        /// <summary>
        /// This is not a device event
        /// </summary>
        public static event EventHandler ActivateDictationComplete;

        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnOpenEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnOpen = this.OnOpen;
            // The handler list is read into a local before the null check. If another thread
            // removes the last handler between the check and the call, the call cannot hit null.
            if(OnOpen != null)
                OnOpen() ;
        }
        protected virtual void RaiseActivateDictationCompleteEvent()
        {
            // The handler gets this instance as sender and null as its event arguments. Handlers
            // must not read members of the arguments.
            EventHandler evt = ActivateDictationComplete;
            if (evt != null)
                evt(this, null);
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnCloseEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnClose = this.OnClose;
            if(OnClose != null)
                OnClose() ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnSaveEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnSave = this.OnSave;
            if(OnSave != null)
                OnSave() ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnStopEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnStop = this.OnStop;
            if(OnStop != null)
                OnStop() ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnPlayEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnPlay = this.OnPlay;
            if(OnPlay != null)
                OnPlay() ;
        }

        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnClearEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            // A clear empties the stream and moves the position to 0, so it is reported as a seek.
            RecordingSystemEvents OnSeek = this.OnSeek;
            if(OnSeek != null)
                OnSeek() ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnRecordEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnRecord = this.OnRecord;
            if(OnRecord != null)
                OnRecord() ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnSeekEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnSeek = this.OnSeek;
            if(OnSeek != null)
                OnSeek() ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnLenghChangeEvent()
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemEvents OnLengthChange = this.OnLengthChange;
            if(OnLengthChange != null)
                OnLengthChange() ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnErrorEvent(object sender,int error)
        {
            // Copy to a temporary variable to be thread-safe.
            RecordingSystemErrors OnError = this.OnError;
            if(OnError != null)
                OnError(sender,error) ;
        }
        // Protected ref – Derived classes can override these event 
        // invocation methods if they want to.
        protected virtual void RaiseOnSetVolumeEvent(int aGlobalSignalLevel,int aVORLevel)
        {
            // Copy to a temporary variable to be thread-safe.
            SetVolumeEventHandler OnVolume = IRecordingSystem.OnSetVolume;
            // The static event is read once into a local so the null check and the call use the
            // same handler list.
            if(OnVolume != null)
                OnVolume(aGlobalSignalLevel,aVORLevel) ;
        }
        protected virtual void RaiseOnToneChangeEvent(short aValue)
        {
            // Copy to a temporary variable to be thread-safe.
            Int16EventHandler evt = IRecordingSystem.OnToneChange;
            if (evt != null)
            {
                evt(aValue) ;
            }
        }
        protected virtual void RaiseOnPlaybackSpeedChangeEvent(short aValue)
        {
            // Copy to a temporary variable to be thread-safe.
            Int16EventHandler evt = IRecordingSystem.OnPlaybackSpeedChange;
            if(evt != null)
            {
                evt(aValue) ;
            }
        }
        protected virtual void RaiseOnWindingSpeedChangeEvent(short aValue)
        {
            // Copy to a temporary variable to be thread-safe.
            Int16EventHandler evt = IRecordingSystem.OnWindingSpeedChange;
            if(evt != null)
            {
                evt(aValue) ;
            }
        }
        protected virtual void RaiseOnAutoBackspaceIntrevalChangeEvent(int aValue)
        {
            // Copy to a temporary variable to be thread-safe.
            Int32EventHandler evt = IRecordingSystem.OnAutoBackspaceIntrevalChange ;
            if(evt != null)
            {
                evt(aValue) ;
            }
        }
        /// <summary>
        /// Tone and playback speed are instance fields, unlike the static recorder settings. Each
        /// recorder keeps its own values, and they start at the midpoint 50 of the 0 to 100 range.
        /// </summary>
        protected int _tone = 50; //0 - 100
        protected int _playbackSpeed = 50; //0 - 100
        /// <summary>
        /// This is a public field with no event, so changes to it are not reported.
        /// </summary>
        public bool IsSpeechRecorderOn = false ; // Flag that denotes if the Speech recorder system is On

        /// <summary>
        /// This property is virtual. An override that does not call the base setter skips both the
        /// clamp and the change event.
        /// </summary>
        public virtual int Tone
        {
            get => _tone;
            set
            {
                // The value is clamped before the event is raised, so listeners only ever see 0 to
                // 100. The event fires on every assignment, even when the stored value does not
                // change.
                this._tone = ValidateRange(value, 0, 100);
                // The cast to short cannot overflow because the value was just clamped to 0 to
                // 100.
                RaiseOnToneChangeEvent((short)_tone);
            }
        }

        public virtual int PlaybackSpeed
        {
            get => _playbackSpeed;
            set
            {
                this._playbackSpeed = ValidateRange(value, 0, 100);
                RaiseOnPlaybackSpeedChangeEvent((short)_playbackSpeed);
            }
        }

        /// <summary>
        /// The value is read from and written to the shared static settings, not a per-instance
        /// field.
        /// </summary>
        public virtual int WindingSpeed
        {
            get => _RecorderSettings.WindingSpeed;
            set
            {
                // Winding speed is kept between 5 and 30. For example, 2 becomes 5 and 40 becomes
                // 30. The event then reports the clamped value.
                _RecorderSettings.WindingSpeed = ValidateRange(value, 5, 30);
                RaiseOnWindingSpeedChangeEvent((short)_RecorderSettings.WindingSpeed);
            }
        }
        /// <summary>
        /// This value is also held in the shared static settings.
        /// </summary>
        public virtual int AutoBackspaceIntreval
        {
            get => _RecorderSettings.AutoBackspaceIntreval;
            set
            {
                // This value is stored as given, with no range applied, and the event reports it
                // unchanged.
                _RecorderSettings.AutoBackspaceIntreval = value;
                RaiseOnAutoBackspaceIntrevalChangeEvent(_RecorderSettings.AutoBackspaceIntreval);
            }
        }
        /// <summary>
        /// Volume and VOR setters clamp to 0 to 100 but raise no change event. Listeners to
        /// OnSetVolume are notified only through RaiseOnSetVolumeEvent.
        /// </summary>
        public virtual int OutputWaveVolume
        {
            get => _RecorderSettings.OutputWaveVolume;
            set => _RecorderSettings.OutputWaveVolume = ValidateRange(value, 0, 100);
        }
        public virtual int InputMasterVolume
        {
            get => _RecorderSettings.InputMasterVolume;
            set => _RecorderSettings.InputMasterVolume = ValidateRange(value, 0, 100);
        }
        public virtual int InputChannelVolume
        {
            get => _RecorderSettings.InputChannelVolume;
            set => _RecorderSettings.InputChannelVolume = ValidateRange(value, 0, 100);
        }
        public virtual int VORLevel
        {
            get => _RecorderSettings.VORLevel;
            set => _RecorderSettings.VORLevel = ValidateRange(value, 0, 100);
        }
        /// <summary>
        /// The value is stored in the shared settings with no range or event.
        /// </summary>
        public virtual bool AcousticFeedback
        {
            get => _RecorderSettings.AcousticFeedback;
            set => _RecorderSettings.AcousticFeedback = value;
        }
        
        /// <summary>
        /// Clamps rather than rejects, so setters never throw for out-of-range input. With bounds 0
        /// and 100, -5 gives 0, 150 gives 100 and 42 stays 42. It assumes aMinValue is not greater
        /// than aMaxValue.
        /// </summary>
        private static int ValidateRange(int aValue, int aMinValue, int aMaxValue)
        {
            if (aValue < aMinValue)
                aValue = aMinValue;
            else if (aValue > aMaxValue)
                aValue = aMaxValue;
            return aValue;
        }

        /// <summary>
        /// This property is static and writes into the shared settings. It accepts an XML document
        /// for RecorderSettings and copies only the fields listed below into the shared settings.
        /// </summary>
        public static string Settings 
        { 
            get => throw new Exception("The method or operation is not implemented.") ;
            set
            {
                System.Xml.Serialization.XmlSerializer lRecorderSettingsSerializer;
                RecorderSettings lRecorderSettings;
                lRecorderSettingsSerializer = new System.Xml.Serialization.XmlSerializer(typeof(RecorderSettings));
                // The string is turned into UTF-8 bytes for the serializer. A null value throws
                // from GetBytes before the try block is reached.
                using (System.IO.MemoryStream lMemStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(value)))
                {
                    // Deserialization goes into a temporary object first. If it fails, the
                    // exception is thrown before any shared setting is touched, so the previous
                    // settings stay in place.
                    try
                    {
                        lRecorderSettings = (RecorderSettings)lRecorderSettingsSerializer.Deserialize(lMemStream);
                    }
                    catch (Exception )
                    {
                        // The rethrown exception carries the whole input text in its message.
                        throw new Exception("Error Deserializing Recorder Settings " + value);
                    }
                }
                // Each loaded value is clamped with the same bounds the instance properties use.
                // Out-of-range XML cannot put the shared settings outside them. For example, a
                // stored WindingSpeed of 50 becomes 30.
                _RecorderSettings.WindingSpeed = ValidateRange(lRecorderSettings.WindingSpeed, 5, 30);
                _RecorderSettings.OutputWaveVolume = ValidateRange(lRecorderSettings.OutputWaveVolume, 0, 100);
                _RecorderSettings.InputMasterVolume = ValidateRange(lRecorderSettings.InputMasterVolume, 0, 100);
                _RecorderSettings.InputChannelVolume = ValidateRange(lRecorderSettings.InputChannelVolume, 0, 100);
                _RecorderSettings.VORLevel = ValidateRange(lRecorderSettings.VORLevel, 0, 100);
                // Assignments here go straight to the field, so no change events are raised while
                // settings are loaded.
                _RecorderSettings.AcousticFeedback = lRecorderSettings.AcousticFeedback;
            }
        }
        /// <summary>
        /// This is static, so every recorder instance in the process shares one settings object.
        /// Setting WindingSpeed, the volumes, VORLevel, AcousticFeedback or AutoBackspaceIntreval
        /// through any instance changes them for all instances. It also matches the static Settings
        /// setter that writes into it.
        /// </summary>
        protected static RecorderSettings _RecorderSettings = new RecorderSettings();

        /// <summary>
        /// Each device supplies its own audio setup wizard.
        /// </summary>
        public abstract void StartAudioWizard();

        public abstract void StartInitialTraining();

        /// <summary>
        /// Each device decides the length and meaning of the returned array.
        /// </summary>
        public abstract bool[] DependencyCheck();

        /// <summary>
        /// State is read-only from outside. Derived classes change it only through
        /// SetRecordingState, which also keeps PreviousState.
        /// </summary>
        public RecordingState State
        {
            get
            {
                return _RecordingState;
            }
        }
        /// <summary>
        /// PreviousState never holds Stopping unless Stopping is set twice in a row from a
        /// non-Stopping state. SetRecordingState explains the rule.
        /// </summary>
        public RecordingState PreviousState
        {
            get
            {
                return _PreviousRecordingState;
            }
        }
        /// <summary>
        /// Previous state is only overwritten when the current state is not Stopping. This lets
        /// PreviousState skip over the Stopping step. For example, Recording -&gt; Stopping -&gt;
        /// Idle leaves PreviousState as Recording, not Stopping. Setting the same state twice,
        /// other than Stopping, makes PreviousState equal to State.
        /// </summary>
        protected void SetRecordingState(RecordingState State)
        {
            if (_RecordingState != RecordingState.Stopping)
            {
                _PreviousRecordingState = _RecordingState; // Store previous state 

            }
            _RecordingState = State; 
        }

        /// <summary>
        /// Delete specify text in current stream.
        /// </summary>
        /// <param name="aAlias"></param>
        /// <param name="aStartPosition"></param>
        /// <param name="aEndPosition"></param>
        public abstract void delete(string aAlias,int aStartPosition,int aEndPosition);


        //These are the file operation settings            
        /// <summary>
        /// Open the file from a certain place
        /// <param name="aFilename" type="string">
        ///     <para>
        ///         Name of file 
        ///     </para>
        /// </param>
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void open(string aFilename, string aAlias);
        /// <summary>
        /// Open a new file
        /// <param name="aFilename" type="string">
        ///     <para>
        ///         Name of file 
        ///     </para>
        /// </param>
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void openNew(string aFilename, string aAlias);
        /// <summary>
        /// Close the file 
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void close(string aAlias) ;
        /// <summary>
        /// Save the current file to a certain place   
        /// <param name="aFilename" type="string">
        ///     <para>
        ///         Name of file 
        ///     </para>
        /// </param>
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void save(string filename, string aAlias) ;
        /// <summary>
        /// Play the file 
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void play(string aAlias) ;
        /// <summary>
        /// Start recording 
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void record(string aAlias) ;

        /// <summary>
        /// Each device implements overwrite recording for the alias.
        /// </summary>
        public abstract void overwrite(string aAlias) ;

        /// <summary>
        /// Stop currently recording or playing 
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void stop(string aAlias) ;
        /// <summary>
        /// Seek to a certain position in file
        /// <param name="aPos" type="int">
        ///     <para>
        ///         Position in file 
        ///     </para>
        /// </param>
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void seekToPos(int aPos,string aAlias) ;
        /// <summary>
        /// Rewind the file by a certain position 
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void rewind(string aAlias) ;
        /// <summary>
        /// Fastforward the file by a certain position 
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void fastForward(string aAlias) ;
        /// <summary>
        /// Clears the contents of the currently opened file 
        /// <param name="aAlias" type="string">
        ///     <para>
        ///         Alias of the recording system
        ///     </para>
        /// </param>
        /// </summary>
        public abstract void clear(string aAlias) ;

        /// <summary>
        /// Activates dictation from the specified folder and with the specified report format.
        /// </summary>
        /// <param name="aAlias">Alias of the recording system</param>
        /// <param name="aStatusKey">Key of the status for which dictation needs to be activated.</param>
        /// <param name="aReportFormat">Report format for dictation.</param>
        public abstract void ActivateDictation(string aAlias, decimal aStatusKey, string aReportFormat);


        /// <summary>
        /// Deactivates dictation and transfers all completed dictations to Speech server
        /// </summary>
        public abstract void DeactivateDictation();

        /// <summary>
        /// Push the recovery data to the specified directory
        /// </summary>
        /// <param name="recoveryDir">directory where the recovery file is stored</param>
        /// <returns></returns>
        public abstract bool WriteRecovery(string recoveryDir);
    }

    /// <summary>
    /// This defines the recording format of the reocords. 
    /// </summary>
    public class RecordingFormat
    {
        /// <summary>
        /// No range checks are done here. The values are stored as given and are only interpreted
        /// by the recorder that receives them.
        /// </summary>
        int _channels ;
        int _bitsPerSample ;
        int _samplesPerSecond ;
        string _format ;


        //Constructor
        public RecordingFormat()
        {
        }
        /// <summary>
        /// The channel count is stored as is.
        /// </summary>
        public int Channels
        {
            get
            {
                return _channels; 
            }
            set
            {
                _channels = value ; 
            }
        }
        public int BitsPerSample
        {
            get
            {
                return _bitsPerSample; 
            }
            set
            {
                _bitsPerSample = value ; 
            }
        }
        public int SamplesPerSecond
        {
            get
            {
                return _samplesPerSecond ; 
            }
            set
            {
                _samplesPerSecond = value ; 
            }
        }
        /// <summary>
        /// The format name is stored as is and may be null.
        /// </summary>
        public string Format
        {
            get
            {
                return _format ; 
            }
            set
            {
                _format = value ; 
            }
        }
    }

    /// <summary>
    /// This defined the object of recorder settings capable for serialization.
    /// This is used to save the settings 
    /// </summary>
    public class RecorderSettings
    {
        /// <summary>
        /// The default winding speed of 5 equals the lower bound used by the WindingSpeed clamp, so
        /// a fresh object is already in range.
        /// </summary>
        int _windingSpeed=5;
        /// <summary>
        /// The volume fields start at 0 when not set. A missing element in the XML therefore loads
        /// as 0.
        /// </summary>
        int _outputWaveVolume;
        int _inputMasterVolume;
        int _inputChannelVolume;
        int _vorLevel=0;
        int _autoBackSpaceIntreval = 0;
        bool _acousticFeedback;

        public RecorderSettings()
        {
        }

        public int WindingSpeed
        {
            get { return _windingSpeed; }
            set { _windingSpeed = value; }
        }
        public int OutputWaveVolume
        {
            get { return _outputWaveVolume; }
            set { _outputWaveVolume = value; }
        }
        public int InputMasterVolume
        {
            get { return _inputMasterVolume; }
            set { _inputMasterVolume = value; }
        }
        public int InputChannelVolume 
        {
            get { return _inputChannelVolume; }
            set { _inputChannelVolume = value; }
        }
        public int VORLevel
        {
            get { return _vorLevel; }
            set { _vorLevel = value; }
        }
        public bool AcousticFeedback
        {
            get{return _acousticFeedback;}
            set { _acousticFeedback = value; }
        }
        public int AutoBackspaceIntreval
        {
            get { return _autoBackSpaceIntreval; }
            set { _autoBackSpaceIntreval = value; }
        }
    }
}

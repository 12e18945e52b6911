/*
 * Drives one board over a serial port. The constructor builds the board model, a processor that
 * takes the port's input and produces its output, and the port itself, then builds per-type
 * component dictionaries and the communication and data-state objects. In each cycle, Read takes
 * input from the port, processes it, and updates the received, processed and communicating flags
 * and the consecutive-failure count. After a long enough outage, Read also retries the port, and
 * Write then sends the processor's output. Start runs that cycle on a 400 ms timer, while a
 * combining controller can instead call Read and Write itself.
 */
using Belrador.Common.Communication;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using Belrador.Common.Utils;
using Belrador.Logging;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Lib;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Protocols;
using Belrador.SLX.Events.Handlers;
using Prism.Events;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Belrador.SL2.Controllers
{
    /// <summary>
    /// Only this class raises the protected events. Each interface event just forwards to them, so
    /// outside and subclass subscribers share one handler list.
    /// </summary>
    public abstract class UnicardController : IUnicardController, IUnicardCommunicationEvents, IUnicardDataEvents
    {
        protected event Action<bool, DateTimeOffset> CommunicationChanged;
        event Action<bool, DateTimeOffset> INotifyCommunicationChanged.CommunicationChanged { add => CommunicationChanged += value; remove => CommunicationChanged -= value; }
        protected event DataProcessedEventHandler DataProcessed;
        event DataProcessedEventHandler INotifyDataProcessed.DataProcessed { add => DataProcessed += value; remove => DataProcessed -= value; }
        protected event DataReceivedEventHandler DataReceived;
        event DataReceivedEventHandler INotifyDataReceived.DataReceived { add => DataReceived += value; remove => DataReceived -= value; }
        /// <summary>
        /// Holds a single entry for this board, added by the constructor.
        /// </summary>
        readonly Comports _Comports = new Comports();
        public IComports Comports => _Comports;
        public ISafetyTrips SafetyTrips => _SafetyTrips;

        /// <summary>
        /// Comes from the parameters, or from the map's calibration path in the second constructor;
        /// every debug-log write goes here.
        /// </summary>
        protected string LogDirectory { get; }

        Dictionary<string, ICalibration<double>> _AnalogIns;
        Dictionary<string, IComponentSetValue<byte>> _AnalogOuts;
        AutoResetEvent _AutoEvent;
        UnicardCommunication _Communication;
        DataProcessed _DataProcessed;
        DataReceived _DataReceived;

        /// <summary>
        /// Spaces connection retries more than 5 s apart while communication is dropped.
        /// </summary>
        readonly BelradorStopwatch _RetryDelayTimer = new BelradorStopwatch();
        /// <summary>
        /// Limits not-communicating log entries to about one every 30 s.
        /// </summary>
        readonly BelradorStopwatch _LogDelayTimer = new BelradorStopwatch();

        Dictionary<string, ICalibration<double>> _PressureSensors;
        private readonly ProcessUnicard _ProcessUnicard;
        private readonly RS232 _RS232;
        Dictionary<string, IComponentSetValue<bool>> _Solenoids;
        Dictionary<string, ITemperatureZone<double>> _TemperatureZones;
        Dictionary<string, IComponentSetValue<bool>> _TwoPosValves;
        Timer _Tmr;
        readonly Unicard _Unicard;
        /// <summary>
        /// Prevents overlapping timer cycles in MainRunTime.
        /// </summary>
        bool _Working;
        readonly SafetyTrips _SafetyTrips;

        /// <summary>
        /// When set, IsCommunicating always reports true, whatever the port does.
        /// </summary>
        readonly bool _IsTestMode;
        IGCConfiguration _GCConfiguration;

        /// <summary>
        /// Lowest value SetCommFailCountThreshold accepts.
        /// </summary>
        const int COMS_FAILED_THRESHOLD = 2;
        /// <summary>
        /// Counts consecutive reads without data; any read that returns data resets it to 0.
        /// </summary>
        int _ComsFailedCount;
        /// <summary>
        /// Running count of failing checks, never reset and capped at int.MaxValue; it appears only
        /// in the failure log.
        /// </summary>
        int _TotalComsFailCnt;

        /// <summary>
        /// Any exception while building is written to the debug log and not rethrown, so
        /// construction completes with later fields still unset. For instance, a throw inside the
        /// board model leaves _RS232 and the dictionaries null.
        /// </summary>
        public UnicardController(IUnicardControllerParameters parameters)
        {
            LogDirectory = parameters.LogDirectory;
            _IsTestMode = parameters.IsTestMode;
            try {
                _Unicard = new Unicard(parameters);
                _ProcessUnicard = new ProcessUnicard(_Unicard);
                _RS232 = new RS232(parameters.BoardNumber, parameters.Comport, @"C:\SmartLabs\Data\ErrorLogs\");
                // Needs _Unicard and _RS232 already built; the comport entry just after also reads
                // BoardNumber and Comport from them.
                Initialize(parameters.EventAggregator);
                _Comports.AddComportItem(new ComportItem($"Unicard{BoardNumber}", BoardNumber, Comport));
                _SafetyTrips = new SafetyTrips(GetType().Name);
                // The safety trips listen to each temperature zone of the board.
                _SafetyTrips.AddListeners(_Unicard.GetTemperatureZones());
                // Applied last, so the GC-ready contact type follows the configuration's GC type
                // from the start. It is skipped when no configuration is given.
                if (parameters.GCConfiguration != null) SetGCConfiguration(parameters.GCConfiguration);
            }
            catch (Exception ex) {
                DebugLog.WriteToLog(LogDirectory, ex, $"Unicard{parameters.BoardNumber}");
            }
        }

        internal void OpenRS232Comport()
        {
            _RS232.Open();
        }

        /// <summary>
        /// Follows the same steps as the parameter constructor, but takes the log directory from
        /// the map's calibration path, never runs in test mode and sets no GC configuration.
        /// </summary>
        public UnicardController(IEventAggregator eventAggregator, MapBase map, byte boardNumber, byte comport)
        {
            LogDirectory = map.CalibrationPath;
            _IsTestMode = false;
            try {
                _Unicard = new Unicard(eventAggregator, map, boardNumber);
                _ProcessUnicard = new ProcessUnicard(_Unicard);
                _RS232 = new RS232(boardNumber, comport, @"C:\SmartLabs\Data\ErrorLogs\");
                Initialize(eventAggregator);
                _Comports.AddComportItem(new ComportItem($"Unicard{BoardNumber}", BoardNumber, Comport));
                _SafetyTrips = new SafetyTrips(GetType().Name);
                _SafetyTrips.AddListeners(_Unicard.GetTemperatureZones());
            }
            catch (Exception ex) {
                DebugLog.WriteToLog(LogDirectory, ex, $"Unicard{boardNumber}");
            }
        }

        /// <summary>
        /// Components are gathered before the state objects are made, and each state object is
        /// created before its broadcasts are switched on, because the Enable calls use the objects
        /// they switch.
        /// </summary>
        void Initialize(IEventAggregator eventAggregator)
        {
            InitializeTemperatureZones();
            InitializeSolenoids();
            InitializeTwoPosValves();
            InitializeAnalogIns();
            InitializeAnalogOuts();
            InitializePressureSensors();
            InitializeCommunicationComponent(eventAggregator);
            EnableCommunicationEventBroadcasts();
            InitializeDataComponents(eventAggregator);
            EnableDataEventBroadcasts();
        }

        protected void SetIsVitualComponentsEnabled(bool value)
        {
            _Unicard.SetIsVitualComponentsEnabled(value);
        }

        protected void SetIsMPOSBitsEnabled(bool value)
        {
            _Unicard.SetIsMPOSBitsEnabled(value);
        }

        protected void AddLinkComponent(string componentName, string virtualComponentName)
        {
            _Unicard.AddLinkComponent(componentName, virtualComponentName);
        }

        public virtual void Refresh()
        {
            RefreshIsCommunicating();
            RefreshIsDataReceived();
            RefreshIsDataProcessed();
        }

        public byte BoardNumber => _Unicard.BoardNumber;
        public byte Comport => _RS232.Comport;

        public bool IsCommunicating {
            get {
                // In test mode the getter returns true without consulting the state object.
                if (_IsTestMode) {
                    return true;
                }
                else {
                    return _Communication.Value;
                }
            }
            // Test mode forces the stored value to true as well. CommunicationChanged fires only
            // when SetValue returns true, carrying the getter's value and the current UTC time.
            private set {
                bool newValue = value;
                if (_IsTestMode) newValue = true;

                if (_Communication.SetValue(newValue))
                    RaiseCommunicationChanged();
            }
        }
        public bool IsDataProcessed {
            get {
                return _DataProcessed.Value;
            }
            // DataProcessed fires on every set, before the value is stored, whether the value is
            // true or false. When SetValue returns false, the state object is refreshed instead.
            private set {
                RaiseDataProcessed();

                if (_DataProcessed.SetValue(value) == false) _DataProcessed.Refresh();
            }
        }
        public bool IsDataReceived {
            get {
                return _DataReceived.Value;
            }
            // Unlike IsDataProcessed, the event fires only for true; a false value just updates or
            // refreshes the stored state.
            private set {
                if (value == true) RaiseDataReceived();

                if (_DataReceived.SetValue(value) == false) _DataReceived.Refresh();
            }
        }
        internal MapBase MapBase => _Unicard.MapBase;

        protected void SetInverseGCReady(bool value)
        {
            _Unicard.InverseGCReady = value;
        }

        protected void SetIsSolenoidsInversed(bool value)
        {
            _Unicard.IsSolenoidsInversed = value;
        }

        protected void SetIsTwoPosValvesInversed(bool value)
        {
            _Unicard.IsTwoPosValvesInversed = value;
        }

        /// <summary>
        /// Returns the board model's own component typed as its configuration interface, so a
        /// subclass can set it up. The name defaults to the calling member's name.
        /// </summary>
        protected IAnalogInConfig ConfigureAnalogIn([CallerMemberName] string name = null) => _Unicard.GetAnalogIn(name);

        protected IPressureSensorConfig ConfigurePressureSensor([CallerMemberName] string name = null) => _Unicard.GetPressureSensor(name);

        protected ITemperatureZoneConfig ConfigureTemperatureZone([CallerMemberName] string name = null) => _Unicard.GetTemperatureZone(name);

        protected IVoltageSensorConfig ConfigureVoltageSensor([CallerMemberName] string name = null) => _Unicard.GetVoltageSensor(name);

        public ICalibration<double> GetAnalogIn([CallerMemberName] string name = null) => _Unicard.GetAnalogIn(name);

        public Dictionary<string, ICalibration<double>>.ValueCollection GetAnalogIns() => _AnalogIns.Values;

        public IComponentSetValue<byte> GetAnalogOut([CallerMemberName] string name = null) => _Unicard.GetAnalogOut(name);

        /// <summary>
        /// isValve is not passed on, so this overload looks up by name alone, as does the isValve
        /// overload of GetTemperatureZone.
        /// </summary>
        public IComponentSetValue<bool> GetAnalogOut(bool isValve, [CallerMemberName] string name = null) => _Unicard.GetAnalogOut(name);

        public Dictionary<string, IComponentSetValue<byte>>.ValueCollection GetAnalogOuts() => _AnalogOuts.Values;

        public IComponentValue<bool> GetGCIn([CallerMemberName] string name = null) => _Unicard.GetGCIn(name);

        public IComponentSetValue<bool> GetGCOut([CallerMemberName] string name = null) => _Unicard.GetGCOut(name);

        public IComponentSetValue<bool> GetMPOSBit([CallerMemberName] string name = null) => _Unicard.GetMPOSBit(name);

        public IComponentSetValue<bool> GetLED([CallerMemberName] string name = null) => _Unicard.GetLED(name);

        public IComponentSetValue<int> GetMultiPositionValve([CallerMemberName] string name = null) => _Unicard.GetMultiPositionValve(name);

        public ICalibration<double> GetPressureSensor([CallerMemberName] string name = null) => _Unicard.GetPressureSensor(name);

        public Dictionary<string, ICalibration<double>>.ValueCollection GetPressureSensors() => _PressureSensors.Values;
        public IComponentSetValue<bool> GetSolenoid([CallerMemberName] string name = null) => _Unicard.GetSolenoid(name);
        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetSolenoids() => _Solenoids.Values;

        public ITemperatureZone<double> GetTemperatureZone([CallerMemberName] string name = null) => _Unicard.GetTemperatureZone(name);

        public ITemperatureZone<bool> GetTemperatureZone(bool isValve, [CallerMemberName] string name = null) => _Unicard.GetTemperatureZone(name);

        public Dictionary<string, ITemperatureZone<double>>.ValueCollection GetTemperatureZones() => _TemperatureZones.Values;

        public IComponentSetValue<bool> GetTwoPosValve([CallerMemberName] string name = null) => _Unicard.GetTwoPosValve(name);

        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetTwoPosValves() => _TwoPosValves.Values;

        public ICalibration<double> GetVoltageSensor([CallerMemberName] string name = null) => _Unicard.GetVoltageSensor(name);

        public void RefreshComponent(string name) => _Unicard.RefreshComponent(name);

        public void RefreshIsCommunicating() => _Communication.Refresh();

        public void RefreshIsDataProcessed() => _DataProcessed.Refresh();

        public void RefreshIsDataReceived() => _DataReceived.Refresh();

        public void SaveCalibrationData() => _Unicard.SaveCalibrationData();

        /// <summary>
        /// Only sets a flag on the board model; no port call is made here.
        /// </summary>
        public void SendLinkActive() => _Unicard.LinkActive = true;

        /// <summary>
        /// true selects the inversed ready contact and false the normal one.
        /// </summary>
        [Obsolete("Deprecated - Use SetGCReadyContactType instead")]
        protected void SetIsGC6890or7890(bool value)
        {
            if (value)
                SetGCReadyContactType(ContactType.Inversed);
            else
                SetGCReadyContactType(ContactType.Normal);
        }

        protected void SetGCReadyContactType(ContactType value)
        {
            _Unicard.GCReadyContactType = value;
        }

        /// <summary>
        /// The handler is removed from the previous configuration first, so only the current one
        /// drives the contact type. The contact type is applied at once and again whenever GCType
        /// changes. Passing null detaches without changing the contact type.
        /// </summary>
        protected void SetGCConfiguration(IGCConfiguration gcConfiguration)
        {
            if (_GCConfiguration != null) _GCConfiguration.PropertyChanged -= _GCConfiguration_PropertyChanged;
            _GCConfiguration = gcConfiguration;
            if (_GCConfiguration != null) {
                _GCConfiguration.PropertyChanged += _GCConfiguration_PropertyChanged;
                SetGCReadyContactType(_GCConfiguration.GCType.GetContactType());
            }
        }

        /// <summary>
        /// Changes to other properties are ignored.
        /// </summary>
        void _GCConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_GCConfiguration == null) return;

            if (e.PropertyName == nameof(IGCConfiguration.GCType))
                SetGCReadyContactType(_GCConfiguration.GCType.GetContactType());
        }

        /// <summary>
        /// Clamps the value to 2..100 before storing: 0 becomes 2, 250 becomes 100, and 7 stays 7.
        /// </summary>
        protected void SetCommFailCountThreshold(int value)
        {
            int newValue = value;
            if (newValue < COMS_FAILED_THRESHOLD) newValue = COMS_FAILED_THRESHOLD;
            if (newValue > 100) newValue = 100;
            _Unicard.CommFailCountThreshold = newValue;
        }

        protected void SetIgnoreGCOut1Shutdown(bool value)
        {
            _Unicard.IgnoreGCOut1Shutdown = value;
        }

        protected void SetIgnoreGCOut2Shutdown(bool value)
        {
            _Unicard.IgnoreGCOut2Shutdown = value;
        }

        /// <summary>
        /// Switches off solenoids, zones, analog outputs, LEDs and two-position outputs on the
        /// model; each GC output is left alone when its ignore flag is set. ShutDown calls no port
        /// method itself.
        /// </summary>
        public void ShutDown()
        {
            TurnOffSolenoids();
            TurnOffTemperatureZones();
            TurnOffAnalogOuts();
            _Unicard.LED1 = false;
            _Unicard.LED2 = false;
            _Unicard.TwoPosA = false;
            _Unicard.TwoPosB = false;
            if (_Unicard.IgnoreGCOut1Shutdown == false)
                _Unicard.GCOut1 = false;
            if (_Unicard.IgnoreGCOut2Shutdown == false)
                _Unicard.GCOut2 = false;
        }

        internal void TurnOffAnalogOuts()
        {
            foreach (var item in GetAnalogOuts())
                item.SetValue(0);
        }

        internal void TurnOffSolenoids()
        {
            foreach (var item in GetSolenoids())
                item.SetValue(false);
        }

        /// <summary>
        /// Zeroes both the heater maximum and the setpoint of every zone.
        /// </summary>
        internal void TurnOffTemperatureZones()
        {
            foreach (var item in GetTemperatureZones()) {
                item.Controller.SetHeaterMax(0);
                item.Controller.SetSetpoint(0.0);
            }
        }

        public override string ToString()
        {
            return _Unicard.ToString();
        }

        /// <summary>
        /// Processes whatever input the port holds once, with the flushed flag false, before
        /// polling starts.
        /// </summary>
        internal void InitialProcess()
        {
            _ProcessUnicard.Process(_RS232.GetInput(), isInputFlushed: false);
        }

        /// <summary>
        /// Becomes true after more than 10 consecutive reads without data, independent of
        /// CommFailCountThreshold. With a threshold of 100, a retry can begin while the board is
        /// still reported as communicating.
        /// </summary>
        bool _CommsDropped => _ComsFailedCount > 10;

        /// <summary>
        /// The order matters. The received flag is set before the input is processed, the failure
        /// count is updated before IsCommunicating is worked out from it, and a retry is considered
        /// only after both. The value Read returns stands for "data arrived" in every step.
        /// </summary>
        internal void Read()
        {
            var isInputFlushed = _RS232.Read();
            IsDataReceived = isInputFlushed;
            _ProcessUnicard.Process(_RS232.GetInput(), isInputFlushed);
            IsDataProcessed = isInputFlushed;
            UpdateComsFailedCount(isInputFlushed);
            IsCommunicating = GetIsCommunicating();
            if (_CommsDropped) {
                if (CanRetryConnection())
                    _RS232.RetryConnection();
            }
        }

        /// <summary>
        /// The first call while dropped starts the stopwatch and returns false. Once more than 5 s
        /// have passed, it stops the stopwatch and returns true, so the next dropped call starts a
        /// new wait. At 400 ms per cycle, retries come roughly every 14 cycles while the outage
        /// lasts.
        /// </summary>
        bool CanRetryConnection()
        {
            if (_RetryDelayTimer.IsRunning == false) {
                _RetryDelayTimer.Restart();
            }

            if (_RetryDelayTimer.Elapsed.TotalSeconds > 5.0) {
                _RetryDelayTimer.Stop();
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Sends whatever the processor currently produces, every cycle, whether or not the read
        /// brought data.
        /// </summary>
        internal void Write()
        {
            _RS232.Write(_ProcessUnicard.GetOutput());
        }

        protected virtual void Communicate()
        {
            Read();
            Write();
        }

        /// <summary>
        /// Does nothing for port 0. Otherwise it opens the port, processes its first input, sends
        /// one output, and starts the timer at once and then every 400 ms.
        /// </summary>
        protected void Start()
        {
            if (_RS232.Comport == 0) return;
            OpenRS232Comport();
            InitialProcess();
            Write();
            _AutoEvent = new AutoResetEvent(false);
            _Tmr = new Timer(MainRunTime, _AutoEvent, 0, 400);
        }

        protected void Stop()
        {
            // Setting both times to -1 stops further callbacks but keeps the timer; nothing
            // happens if Start never created one.
            _Tmr?.Change(-1, -1);
        }

        /// <summary>
        /// Keys are component names. A duplicate name makes Add throw, and the constructor's catch
        /// logs it.
        /// </summary>
        void InitializeAnalogIns()
        {
            _AnalogIns = new Dictionary<string, ICalibration<double>>();
            foreach (var item in _Unicard.GetAnalogIns())
                _AnalogIns.Add(item.Name, item);
        }

        void InitializeAnalogOuts()
        {
            _AnalogOuts = new Dictionary<string, IComponentSetValue<byte>>();
            foreach (var item in _Unicard.GetAnalogOuts())
                _AnalogOuts.Add(item.Name, item);
        }

        void InitializeCommunicationComponent(IEventAggregator eventAggregator)
        {
            // The same name is passed for both text arguments.
            _Communication = new UnicardCommunication(eventAggregator, BoardNumber, nameof(IsCommunicating), nameof(IsCommunicating));
        }

        void InitializeDataComponents(IEventAggregator eventAggregator)
        {
            _DataProcessed = new DataProcessed(eventAggregator, BoardNumber, nameof(DataProcessed), nameof(DataProcessed));
            _DataReceived = new DataReceived(eventAggregator, BoardNumber, nameof(DataReceived), nameof(DataReceived));
        }

        void InitializePressureSensors()
        {
            _PressureSensors = new Dictionary<string, ICalibration<double>>();
            foreach (var item in _Unicard.GetPressureSensors())
                _PressureSensors.Add(item.Name, item);
        }

        void InitializeSolenoids()
        {
            _Solenoids = new Dictionary<string, IComponentSetValue<bool>>();
            foreach (var item in _Unicard.GetSolenoids())
                _Solenoids.Add(item.Name, item);
        }

        void InitializeTemperatureZones()
        {
            _TemperatureZones = new Dictionary<string, ITemperatureZone<double>>();
            foreach (var item in _Unicard.GetTemperatureZones())
                _TemperatureZones.Add(item.Name, item);
        }

        void InitializeTwoPosValves()
        {
            _TwoPosValves = new Dictionary<string, IComponentSetValue<bool>>();
            foreach (var item in _Unicard.GetTwoPosValves())
                _TwoPosValves.Add(item.Name, item);
        }

        void MainRunTime(object state)
        {
            var autoEvent = (AutoResetEvent)state;

            if (_Working) return;

            _Working = true;
            try
            {
                Communicate();
            }
            catch (Exception)
            {
            }
            finally
            {
                _Working = false;
            }
        }

        /// <summary>
        /// Reports communicating while consecutive failures stay at or below the board's threshold.
        /// With a threshold of 2, failure counts 0, 1 and 2 give true, and the third failed read in
        /// a row gives false. Each false result also adds one to the total and, for a nonzero port,
        /// may write a log entry.
        /// </summary>
        bool GetIsCommunicating()
        {
            if (_ComsFailedCount <= _Unicard.CommFailCountThreshold) {
                return true;
            }
            else {
                if (_TotalComsFailCnt < int.MaxValue) {
                    _TotalComsFailCnt += 1;
                }
                if (Comport != 0) LogCommFailure();
                return false;
            }
        }

        /// <summary>
        /// Logs when the stopwatch is idle and then starts it. Once more than 30 s have passed, the
        /// stopwatch is stopped so the next call logs again, so entries appear about every 30 s
        /// while failures continue.
        /// </summary>
        void LogCommFailure()
        {
            if (_LogDelayTimer.IsRunning == false) {
                DebugLog.WriteToLog(LogDirectory, $"Not communicating, no data received. Total Communication Failures[{_TotalComsFailCnt}] Consecutive Failures[{_ComsFailedCount}]", $"Unicard{BoardNumber}", false);
                _LogDelayTimer.Restart();
            }

            if (_LogDelayTimer.Elapsed.TotalSeconds > 30.0) {
                _LogDelayTimer.Stop();
            }
        }

        void UpdateComsFailedCount(bool dataReceived)
        {
            if (dataReceived)
                _ComsFailedCount = 0;
            else {
                // Capped at int.MaxValue so a very long outage cannot wrap the count negative.
                if (_ComsFailedCount < int.MaxValue) {
                    _ComsFailedCount += 1;
                }
            }
        }

        void RaiseCommunicationChanged()
        {
            CommunicationChanged?.Invoke(IsCommunicating, DateTimeOffset.UtcNow);
        }

        protected internal void DisableCommunicationEventBroadcasts() => _Communication.SetCanPublishEvents(false);
        protected internal void EnableCommunicationEventBroadcasts() => _Communication.SetCanPublishEvents(true);

        protected internal void DisableDataEventBroadcasts()
        {
            _DataReceived.SetCanPublishEvents(false);
            _DataProcessed.SetCanPublishEvents(false);
        }

        protected internal void EnableDataEventBroadcasts()
        {
            _DataReceived.SetCanPublishEvents(true);
            _DataProcessed.SetCanPublishEvents(true);
        }

        void RaiseDataProcessed()
        {
            // Stamped with local time, unlike CommunicationChanged, which uses UTC.
            DataProcessed?.Invoke(this, DateTime.Now);
        }

        void RaiseDataReceived()
        {
            DataReceived?.Invoke(this, DateTime.Now);
        }

        bool _Disposed;
        ~UnicardController()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The timer is stopped before it is disposed, and the port is disposed on both paths,
        /// including the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) return;
            if (disposing) {
                Stop();

                _Tmr?.Dispose();
                _SafetyTrips?.Dispose();
                _Unicard?.Dispose();
            }
            _RS232?.Dispose();
            _Disposed = true;
        }
    }
}

/*
 * Combines several single-board controllers into one controller that callers can use like a single
 * board. A derived class registers each board with AddUnicard. That call records which board owns
 * each component name, gathers the board's solenoids, valves, zones and sensors into shared
 * collections, opens its port, and hooks it into the combined communication, data-event, comport
 * and safety-trip objects. Name lookups then go through that map to the owning board. Start runs a
 * 400 ms timer whose callback reads every board and then writes to every board, and Dispose stops
 * the timer before the boards are released.
 */
using Belrador.Common.Communication;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events.Handlers;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Belrador.SL2.Controllers
{
    /// <summary>
    /// A derived class supplies the boards by calling AddUnicard and then calls Start. Until at
    /// least one board is added, every name lookup throws and the combined collections are empty.
    /// </summary>
    public abstract class MultiUnicardController
        : EventAggregatorBase, 
        IUnicardController, INotifyDataProcessed, INotifyDataReceived,
        IDisposable
    {
        #region Fields

        /// <summary>
        /// Holds the analog inputs of every added board, keyed by each item's ToString text. Only
        /// AddUnicard fills it, and GetAnalogIns exposes it as a live view.
        /// </summary>
        private Dictionary<string, ICalibration<double>>
            _AnalogIns = new Dictionary<string, ICalibration<double>>();

        /// <summary>
        /// Start creates this and hands it to the timer as its state; it is disposed together with
        /// the timer.
        /// </summary>
        private AutoResetEvent
            _AutoEvent;

        private Belrador.SL2.Models.Comports
            _Comports = new Belrador.SL2.Models.Comports();

        /// <summary>
        /// Maps each component name to the number of the board that owns it. When two boards list
        /// the same name, the board added first keeps it and the later one is ignored.
        /// </summary>
        private Dictionary<string,byte>
            _MasterMap = new Dictionary<string, byte>();

        /// <summary>
        /// Combines the communication state of all boards; CommunicationChanged subscriptions are
        /// forwarded to it.
        /// </summary>
        private MultiUnicardCommunication
            _MultiUnicardCommunication;

        /// <summary>
        /// Combines the data received and data processed state of all boards; DataReceived and
        /// DataProcessed subscriptions are forwarded to it.
        /// </summary>
        private MultiUnicardDataEvents
            _MultiUnicardDataEvents;

        private Dictionary<string, ICalibration<double>>
            _PressureSensors = new Dictionary<string, ICalibration<double>>();

        private Dictionary<string, IComponentSetValue<bool>>
            _Solenoids = new Dictionary<string, IComponentSetValue<bool>>();

        private Dictionary<string, ITemperatureZone<double>>
            _TemperatureZones = new Dictionary<string, ITemperatureZone<double>>();

        /// <summary>
        /// Polling timer created by Start. It stays null until then, which Dispose allows for.
        /// </summary>
        private Timer _Tmr;

        private Dictionary<string, IComponentSetValue<bool>>
            _TwoPosValves = new Dictionary<string, IComponentSetValue<bool>>();

        /// <summary>
        /// Holds the added boards keyed by board number. Adding a second board with the same number
        /// makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<byte,UnicardController>
            _Unicards = new Dictionary<byte, UnicardController>();

        /// <summary>
        /// Set while a timer cycle runs, so that a tick arriving during that cycle returns without
        /// doing anything.
        /// </summary>
        private bool _Working;

        /// <summary>
        /// Gathers the safety trips of every added board.
        /// </summary>
        private SafetyTrips
            _SafetyTrips;

        #endregion

        #region Events

        /// <summary>
        /// Routes through the explicit interface member below, so a subclass and outside
        /// subscribers end up on the same combined object.
        /// </summary>
        protected event DataProcessedEventHandler
            DataProcessed
        {
            add { ((INotifyDataProcessed)this).DataProcessed += value; }
            remove { ((INotifyDataProcessed)this).DataProcessed -= value; }
        }

        /// <summary>
        /// Subscriptions go straight to the combined data-event object. A null object would
        /// silently drop the handler, but the constructor always assigns it.
        /// </summary>
        event DataProcessedEventHandler INotifyDataProcessed.DataProcessed
        {
            add
            { if (_MultiUnicardDataEvents != null) _MultiUnicardDataEvents.DataProcessed += value; }
            remove
            { if (_MultiUnicardDataEvents != null) _MultiUnicardDataEvents.DataProcessed -= value; }
        }

        protected event Action<bool, DateTimeOffset>
            CommunicationChanged
        {
            add
            { ((INotifyCommunicationChanged)this).CommunicationChanged += value; } 
            remove
            { ((INotifyCommunicationChanged)this).CommunicationChanged -= value; }
        }

        /// <summary>
        /// This class never raises the event itself; handlers are stored on the combined
        /// communication object.
        /// </summary>
        event Action<bool, DateTimeOffset> INotifyCommunicationChanged.CommunicationChanged
        {
            add 
            {if (_MultiUnicardCommunication != null)
                    _MultiUnicardCommunication.CommunicationChanged += value; }
            remove
            {if (_MultiUnicardCommunication != null)
                    _MultiUnicardCommunication.CommunicationChanged -= value; }
        }

        protected event DataReceivedEventHandler
            DataReceived
        {
            add { ((INotifyDataReceived)this).DataReceived += value; }
            remove { ((INotifyDataReceived)this).DataReceived -= value; }
        }

        event DataReceivedEventHandler INotifyDataReceived.DataReceived
        {
            add 
            {if (_MultiUnicardDataEvents != null)
                    _MultiUnicardDataEvents.DataReceived += value; }
            remove
            { if (_MultiUnicardDataEvents != null)
                    _MultiUnicardDataEvents.DataReceived -= value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the number of the first board the dictionary enumerates. With no boards added it
        /// returns 0, because FirstOrDefault yields a default pair.
        /// </summary>
        public byte
            BoardNumber
        { get { return _Unicards.FirstOrDefault().Key; } }

        /// <summary>
        /// Reads straight from the combined object, which the constructor assigns unconditionally.
        /// </summary>
        public bool
            IsCommunicating
        { get { return _MultiUnicardCommunication.IsCommunicating; } }

        public bool
            IsDataProcessed
        { get { return _MultiUnicardDataEvents.IsDataProcessed; } }

        public bool
            IsDataReceived
        { get { return _MultiUnicardDataEvents.IsDataReceived; } }

        /// <summary>
        /// Holds one entry per added board, each added by AddUnicard.
        /// </summary>
        public IComports
            Comports
        { get { return _Comports; } }

        public ISafetyTrips
            SafetyTrips
        { get { return _SafetyTrips; } }

        #endregion

        #region Constructors

        /// <summary>
        /// The three combined objects are created here, before any board exists. AddUnicard relies
        /// on them when it registers each board, and the event accessors rely on them to store
        /// handlers.
        /// </summary>
        public MultiUnicardController(IEventAggregator eventAggregator)
            :base(eventAggregator)
        {
            _SafetyTrips = new SafetyTrips(GetType().Name);
            _MultiUnicardCommunication = new MultiUnicardCommunication(eventAggregator);
            _MultiUnicardDataEvents = new MultiUnicardDataEvents(eventAggregator);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the name to its owning board through the master map and asks that board. When
        /// called from a property with no argument, name is that property's name, so a property
        /// named after a component fetches it. An unknown name throws NotImplementedException with
        /// the name in its message.
        /// </summary>
        public ICalibration<double>
            GetAnalogIn([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetAnalogIn(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        /// <summary>
        /// Returns a live view, so boards added later appear in it. Enumerating it while AddUnicard
        /// adds items throws InvalidOperationException.
        /// </summary>
        public Dictionary<string, ICalibration<double>>.ValueCollection
            GetAnalogIns()
        {
            return _AnalogIns.Values;
        }

        /// <summary>
        /// Passes the isValve flag unchanged to the owning board.
        /// </summary>
        public IComponentSetValue<bool>
            GetAnalogOut(bool isValve, [CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetAnalogOut(isValve, name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public IComponentSetValue<byte>
            GetAnalogOut([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetAnalogOut(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public IComponentValue<bool>
            GetGCIn([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetGCIn(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public IComponentSetValue<bool>
            GetGCOut([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetGCOut(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public IComponentSetValue<bool>
            GetMPOSBit(
            [CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetMPOSBit(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public IComponentSetValue<bool>
            GetLED([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetLED(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        /// <summary>
        /// Unlike the other lookups, name is not filled in from the caller. Calling without an
        /// argument passes null, and Dictionary.ContainsKey then throws ArgumentNullException
        /// before the not-found check is reached.
        /// </summary>
        public IComponentSetValue<int>
            GetMultiPositionValve(string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetMultiPositionValve(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public ICalibration<double>
            GetPressureSensor([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetPressureSensor(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public Dictionary<string, ICalibration<double>>.ValueCollection
            GetPressureSensors()
        {
            return _PressureSensors.Values;
        }

        public IComponentSetValue<bool>
            GetSolenoid([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetSolenoid(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection
            GetSolenoids()
        {
            return _Solenoids.Values;
        }

        public ITemperatureZone<bool>
            GetTemperatureZone(bool isValve, [CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetTemperatureZone(isValve, name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public ITemperatureZone<double>
            GetTemperatureZone([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetTemperatureZone(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public Dictionary<string, ITemperatureZone<double>>.ValueCollection
            GetTemperatureZones()
        {
            return _TemperatureZones.Values;
        }

        public IComponentSetValue<bool>
            GetTwoPosValve([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetTwoPosValve(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection 
            GetTwoPosValves()
        {
            return _TwoPosValves.Values;
        }

        public ICalibration<double>
            GetVoltageSensor([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetVoltageSensor(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        /// <summary>
        /// Each board refreshes its own state before the combined communication and data-event
        /// objects refresh theirs.
        /// </summary>
        public virtual void Refresh()
        {
            foreach (var unicard in _Unicards.Values)
                unicard.Refresh();

            _MultiUnicardCommunication.Refresh();
            _MultiUnicardDataEvents.Refresh();
        }

        /// <summary>
        /// Uses the same name-to-board routing as the lookups and throws NotImplementedException
        /// for a name no board owns.
        /// </summary>
        public void RefreshComponent(string name)
        {
            if (_MasterMap.ContainsKey(name))
                _Unicards[_MasterMap[name]].RefreshComponent(name);
            else
                throw new NotImplementedException(string.Format("Component {0} Not Found.", name));
        }

        public void SaveCalibrationData()
        {
            foreach (var unicard in _Unicards)
                unicard.Value.SaveCalibrationData();
        }

        public void SendLinkActive()
        {
            foreach (var unicard in _Unicards)
                unicard.Value.SendLinkActive();
        }

        /// <summary>
        /// Asks each board to switch its outputs off, in the order the dictionary enumerates the
        /// boards.
        /// </summary>
        public void ShutDown()
        {
            foreach (var unicard in _Unicards)
                unicard.Value.ShutDown();
        }

        /// <summary>
        /// Registers one board, and the order of steps matters. The board must be in _Unicards
        /// before the master map points to its number. Its own data-event broadcasts are switched
        /// off before it joins the combined data-event object.
        /// </summary>
        protected void AddUnicard(UnicardController unicardController)
        {
            // A duplicate board number throws here, before any other state changes.
            _Unicards.Add(unicardController.BoardNumber, unicardController);

            // Only names not yet mapped are added, so the first board registered keeps a shared
            // name.
            foreach (var item in unicardController.MapBase.GetMapItemValues())
                if (!_MasterMap.ContainsKey(item))
                    _MasterMap.Add(item, unicardController.BoardNumber);

            // These copy the board's components into the combined collections. A component whose
            // ToString text is already present makes Dictionary.Add throw, which leaves the board
            // partly registered.
            InitializeSolenoids(unicardController);
            InitializeTwoPosValves(unicardController);
            InitializeTemperatureZones(unicardController);
            InitializePressureSensors(unicardController);
            InitializeAnalogIns(unicardController);

            // The port is opened and one input is processed here, but no polling happens until
            // Start creates the timer.
            unicardController.OpenRS232Comport();
            unicardController.DisableDataEventBroadcasts();
            unicardController.InitialProcess();
            _MultiUnicardCommunication.Add(unicardController);
            _MultiUnicardDataEvents.Add(unicardController);
            // The comport entry label joins a fixed prefix with the board number; for example,
            // board 3 gives Unicard3.
            _Comports.AddComportItem(new ComportItem($"Unicard{unicardController.BoardNumber}",
                                                     unicardController.BoardNumber,
                                                     unicardController.Comport));
            _SafetyTrips.AddListeners(unicardController.SafetyTrips);
        }

        /// <summary>
        /// Reads every board before writing to any, so all inputs of one cycle are taken in before
        /// any outputs go out. Derived classes can override it to change the cycle.
        /// </summary>
        protected virtual void Communicate()
        {
            foreach (var unicard in _Unicards.Values)
                unicard.Read();

            foreach (var unicard in _Unicards.Values)
                unicard.Write();
        }

        protected void DisableDataEventBroadcasts()
        {
            if (_MultiUnicardDataEvents != null)
                _MultiUnicardDataEvents.DisableDataEventBroadcasts();
        }

        protected void EnableDataEventBroadcasts()
        {
            if (_MultiUnicardDataEvents != null)
                _MultiUnicardDataEvents.EnableDataEventBroadcasts();
        }

        /// <summary>
        /// Skips the timer when every board has port 0. With no boards, All returns true, so
        /// nothing starts either. Otherwise the timer fires at once and then every 400 ms.
        /// </summary>
        protected virtual void Start()
        {
            if (_Unicards.All(q => (q.Value != null) && (q.Value.Comport == 0))) return;

            _AutoEvent = new AutoResetEvent(false);
            _Tmr = new Timer(MainRunTime, _AutoEvent, 0, 400);
        }

        /// <summary>
        /// Keys are the item's ToString text, whereas each board keys its own dictionaries by Name.
        /// </summary>
        private void InitializeAnalogIns(UnicardController unicardController)
        {
            foreach(var item in unicardController.GetAnalogIns())
                _AnalogIns.Add(item.ToString(), item);
        }

        private void InitializePressureSensors(UnicardController unicardController)
        {
            foreach (var item in unicardController.GetPressureSensors())
                _PressureSensors.Add(item.ToString(), item);
        }

        private void InitializeSolenoids(UnicardController unicardController)
        {
            foreach (var item in unicardController.GetSolenoids())
                _Solenoids.Add(item.ToString(), item);
        }

        private void InitializeTemperatureZones(UnicardController unicardController)
        {
            foreach (var item in unicardController.GetTemperatureZones())
                _TemperatureZones.Add(item.ToString(), item);
        }

        private void InitializeTwoPosValves(UnicardController unicardController)
        {
            foreach (var item in unicardController.GetTwoPosValves())
                _TwoPosValves.Add(item.ToString(), item);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The flag is a plain bool check, not a lock, and it is
        /// cleared even when Communicate throws, so later cycles still run.
        /// </summary>
        private void MainRunTime(object state)
        {
            var autoEvent = (AutoResetEvent)state;

            // A tick that arrives mid-cycle returns at once, so a slow cycle drops ticks rather
            // than queueing them.
            if (_Working)
                return;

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

        #endregion

        #region IDisposable

        private bool _Disposed;

        /// <summary>
        /// The finalizer path only marks the object disposed; the timer, combined objects and
        /// boards are released only through Dispose().
        /// </summary>
        ~MultiUnicardController() { Dispose(false); }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The combined objects are disposed before the boards they listen to. The timer is
        /// disposed first so that polling stops before the boards go.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so this class disposes each owned object at most
            // once.
            if (_Disposed)
                return;

            if (disposing)
            {
                _Tmr?.Dispose();
                _AutoEvent?.Dispose();

                _MultiUnicardCommunication?.Dispose();
                _MultiUnicardDataEvents?.Dispose();

                _SafetyTrips?.Dispose();

                foreach (var item in _Unicards)
                {
                    item.Value.Dispose();
                }
            }

            _Disposed = true;
        }

        #endregion
    }
}

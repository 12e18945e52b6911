/*
 * Holds one board's components in twelve name-keyed dictionaries that the Factory fills during
 * construction, then applies any saved calibration to them. Callers reach components through fixed
 * numbered properties, which ask the map for the key on every access, or through name lookups and
 * whole-collection getters. AddLinkComponent hooks a board component's PropertyChanged so its
 * value is copied to a virtual twin while the virtual flag is on. Calibration is read once, in the
 * constructor, and written back only by SaveCalibrationData. Dispose disposes every component
 * once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belrador.Common.Enums;
using Belrador.MVVM.Models;
using Belrador.MVVM.Utils.Serialization;
using Belrador.SL2.Factories;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Models.Serializable;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// One Unicard board: its components, built by the Factory from the map and keyed by the names
    /// the map gives them, the flags that shape its frames, and its calibration file
    /// (the calibration folder followed by "Unicard{board}.xml"), read when the board is built.
    /// The numbered properties (AnalogIn1, Solenoid1, ...) that ProcessUnicard reads and writes
    /// find their component through the map by their own name.
    /// </summary>
    internal sealed class Unicard : IDisposable
    {
        #region Fields
        /// <summary>
        /// Each dictionary is assigned once in the constructor and never replaced. The same
        /// instances are shared by the numbered properties, the name lookups, linking, calibration
        /// and Dispose.
        /// </summary>
        readonly Dictionary<string, AnalogIn> _AnalogIns;
        readonly Dictionary<string, AnalogOut> _AnalogOuts;
        readonly Dictionary<string, GCIn> _GCIns;
        readonly Dictionary<string, GCOut> _GCOuts;
        readonly Dictionary<string, MPOSBit> _MPOSBits;
        readonly Dictionary<string, LED> _LEDs;
        readonly Dictionary<string, PressureSensor> _PressureSensors;
        readonly Dictionary<string, Solenoid> _Solenoids;
        readonly Dictionary<string, TemperatureZone> _TemperatureZones;
        readonly Dictionary<string, TwoPosValve> _TwoPosValves;
        readonly Dictionary<string, VoltageSensor> _VoltageSensors;
        readonly Dictionary<string, MultiPositionValve> _MultiPositionValves;
        /// <summary>
        /// Used as a plain prefix with no separator added, so it needs its own trailing separator,
        /// or the board file name runs straight into the folder name.
        /// </summary>
        readonly string _CalibrationDirectory;
        /// <summary>
        /// Set by Dispose so that a second call does not dispose the components again.
        /// </summary>
        bool _Disposed;
        #endregion

        #region Constructors
        /// <summary>
        /// The directory comes from the parameters object here, not from the map.
        /// </summary>
        public Unicard(IUnicardParameters parameters)
            : this(parameters.EventAggregator, parameters.Map, parameters.BoardNumber, parameters.CalibrationDirectory)
        {
        }

        /// <summary>
        /// The calibration directory is taken from the map's CalibrationPath.
        /// </summary>
        public Unicard(IEventAggregator eventAggregator, MapBase map, byte boardNumber)
            : this(eventAggregator, map, boardNumber, map.CalibrationPath)
        {
        }

        /// <summary>
        /// Both public constructors end here. BoardNumber and _CalibrationDirectory are assigned
        /// before LoadCalibrationData runs, because the file path is built from them.
        /// </summary>
        Unicard(IEventAggregator eventAggregator, MapBase map, byte boardNumber, string calibrationDirectory)
        {
            MapBase = map;
            BoardNumber = boardNumber;
            _CalibrationDirectory = calibrationDirectory;

            // All twelve dictionaries must exist before LoadCalibrationData, which reads the
            // analog-in, pressure, voltage and temperature collections.
            _AnalogIns = Factory.GetAnalogIns(eventAggregator, boardNumber, typeof(IAnalogIns), map);
            _AnalogOuts = Factory.GetAnalogOuts(eventAggregator, boardNumber, typeof(IAnalogOuts), map);
            _GCIns = Factory.GetGCIns(eventAggregator, boardNumber, typeof(IGCIns), map);
            _GCOuts = Factory.GetGCOuts(eventAggregator, boardNumber, typeof(IGCOuts), map);
            _MPOSBits = Factory.GetMPOSBits(eventAggregator, boardNumber, typeof(IMPOSBits), map);
            _LEDs = Factory.GetLEDs(eventAggregator, boardNumber, typeof(ILEDs), map);
            _PressureSensors = Factory.GetPressureSensors(eventAggregator, boardNumber, typeof(IPressureSensors), map);
            _Solenoids = Factory.GetSolenoids(eventAggregator, boardNumber, typeof(ISolenoids), map);
            _TemperatureZones = Factory.GetTemperatureZones(eventAggregator, boardNumber, typeof(ITemperatureZones), map);
            _TwoPosValves = Factory.GetTwoPosValves(eventAggregator, boardNumber, typeof(ITwoPosValves), map);
            _VoltageSensors = Factory.GetVoltageSensors(eventAggregator, boardNumber, typeof(IVoltageSensors), map);
            _MultiPositionValves = Factory.GetMultiPositionValves(eventAggregator, boardNumber, typeof(IMultiPositionValves), map);

            // A failed read leaves every component with its default gain and zero. The constructor
            // does not throw for it.
            LoadCalibrationData();
        }
        #endregion

        #region Board Properties
        /// <summary>
        /// Used in the calibration file name, in ToString, and to pick this board's items out of a
        /// loaded calibration file.
        /// </summary>
        public byte BoardNumber { get; }

        public MapBase MapBase { get; }

        /// <summary>Sets bit 6 of the next frame's board byte; ProcessUnicard clears it.</summary>
        public bool LinkActive { get; set; }

        /// <summary>When the last received frame was processed; null until the first one.</summary>
        public DateTime? LastProcess { get; set; }

        /// <summary>
        /// Consecutive reads without data still counted as communicating; the controller's lower
        /// bound until SetCommFailCountThreshold sets it.
        /// </summary>
        public int CommFailCountThreshold { get; set; } = 2;

        /// <summary>
        /// These contact and inversion flags are only stored here. No code in this class reads
        /// them.
        /// </summary>
        public ContactType GCReadyContactType { get; set; }

        public bool InverseGCReady { get; set; }

        public bool IsSolenoidsInversed { get; set; }

        public bool IsTwoPosValvesInversed { get; set; }

        public bool IgnoreGCOut1Shutdown { get; set; }

        public bool IgnoreGCOut2Shutdown { get; set; }

        /// <summary>Output byte 8 carries the MPOS bits instead of the valve position table.</summary>
        public bool IsMPOSBitsEnabled { get; private set; }

        /// <summary>Linked virtual components follow their board components only while enabled.</summary>
        public bool IsVirtualComponentsEnabled { get; private set; }

        /// <summary>
        /// Example: a directory of "Cal/" and board 2 give "Cal/Unicard2.xml".
        /// </summary>
        string CalibrationFilePath => $"{_CalibrationDirectory}Unicard{BoardNumber}.xml";
        #endregion

        #region Numbered Components
        /// <summary>
        /// Nothing is cached. Each read asks the map for the key and indexes the dictionary again,
        /// and a key with no entry makes the indexer throw KeyNotFoundException.
        /// </summary>
        public AnalogIn AnalogIn1 => _AnalogIns[MapBase.GetMapItemValue()];
        public AnalogIn AnalogIn2 => _AnalogIns[MapBase.GetMapItemValue()];
        public AnalogIn AnalogIn3 => _AnalogIns[MapBase.GetMapItemValue()];
        public AnalogIn AnalogIn4 => _AnalogIns[MapBase.GetMapItemValue()];
        public AnalogIn AnalogIn5 => _AnalogIns[MapBase.GetMapItemValue()];
        public AnalogIn AnalogIn6 => _AnalogIns[MapBase.GetMapItemValue()];

        public AnalogOut AnalogOut1 => _AnalogOuts[MapBase.GetMapItemValue()];
        public AnalogOut AnalogOut2 => _AnalogOuts[MapBase.GetMapItemValue()];
        public AnalogOut AnalogOut3 => _AnalogOuts[MapBase.GetMapItemValue()];
        public AnalogOut AnalogOut4 => _AnalogOuts[MapBase.GetMapItemValue()];
        public AnalogOut AnalogOut5 => _AnalogOuts[MapBase.GetMapItemValue()];
        public AnalogOut AnalogOut6 => _AnalogOuts[MapBase.GetMapItemValue()];

        public PressureSensor PressureSensors1 => _PressureSensors[MapBase.GetMapItemValue()];
        public PressureSensor PressureSensors2 => _PressureSensors[MapBase.GetMapItemValue()];

        public VoltageSensor VoltageSensor1 => _VoltageSensors[MapBase.GetMapItemValue()];
        public VoltageSensor VoltageSensor2 => _VoltageSensors[MapBase.GetMapItemValue()];
        public VoltageSensor VoltageSensor3 => _VoltageSensors[MapBase.GetMapItemValue()];

        public TemperatureZone TemperatureZone1 => _TemperatureZones[MapBase.GetMapItemValue()];
        public TemperatureZone TemperatureZone2 => _TemperatureZones[MapBase.GetMapItemValue()];
        public TemperatureZone TemperatureZone3 => _TemperatureZones[MapBase.GetMapItemValue()];
        public TemperatureZone TemperatureZone4 => _TemperatureZones[MapBase.GetMapItemValue()];

        /// <summary>
        /// The getter and the setter each repeat the map lookup. The value lives on the component,
        /// which is read through Value and written through SetValue.
        /// </summary>
        public bool GCIn1 { get => _GCIns[MapBase.GetMapItemValue()].Value; set => _GCIns[MapBase.GetMapItemValue()].SetValue(value); }
        public bool GCIn2 { get => _GCIns[MapBase.GetMapItemValue()].Value; set => _GCIns[MapBase.GetMapItemValue()].SetValue(value); }

        public bool GCOut1 { get => _GCOuts[MapBase.GetMapItemValue()].Value; set => _GCOuts[MapBase.GetMapItemValue()].SetValue(value); }
        public bool GCOut2 { get => _GCOuts[MapBase.GetMapItemValue()].Value; set => _GCOuts[MapBase.GetMapItemValue()].SetValue(value); }

        public bool LED1 { get => _LEDs[MapBase.GetMapItemValue()].Value; set => _LEDs[MapBase.GetMapItemValue()].SetValue(value); }
        public bool LED2 { get => _LEDs[MapBase.GetMapItemValue()].Value; set => _LEDs[MapBase.GetMapItemValue()].SetValue(value); }

        public bool MPOSBit1 { get => _MPOSBits[MapBase.GetMapItemValue()].Value; set => _MPOSBits[MapBase.GetMapItemValue()].SetValue(value); }
        public bool MPOSBit2 { get => _MPOSBits[MapBase.GetMapItemValue()].Value; set => _MPOSBits[MapBase.GetMapItemValue()].SetValue(value); }
        public bool MPOSBit3 { get => _MPOSBits[MapBase.GetMapItemValue()].Value; set => _MPOSBits[MapBase.GetMapItemValue()].SetValue(value); }

        public bool Solenoid1 { get => _Solenoids[MapBase.GetMapItemValue()].Value; set => _Solenoids[MapBase.GetMapItemValue()].SetValue(value); }
        public bool Solenoid2 { get => _Solenoids[MapBase.GetMapItemValue()].Value; set => _Solenoids[MapBase.GetMapItemValue()].SetValue(value); }
        public bool Solenoid3 { get => _Solenoids[MapBase.GetMapItemValue()].Value; set => _Solenoids[MapBase.GetMapItemValue()].SetValue(value); }
        public bool Solenoid4 { get => _Solenoids[MapBase.GetMapItemValue()].Value; set => _Solenoids[MapBase.GetMapItemValue()].SetValue(value); }

        public bool TwoPosA { get => _TwoPosValves[MapBase.GetMapItemValue()].Value; set => _TwoPosValves[MapBase.GetMapItemValue()].SetValue(value); }
        public bool TwoPosB { get => _TwoPosValves[MapBase.GetMapItemValue()].Value; set => _TwoPosValves[MapBase.GetMapItemValue()].SetValue(value); }

        /// <summary>
        /// This is the only numbered property typed int. The others are components or bools.
        /// </summary>
        public int MultiPositionValve { get => _MultiPositionValves[MapBase.GetMapItemValue()].Value; set => _MultiPositionValves[MapBase.GetMapItemValue()].SetValue(value); }
        #endregion

        #region Components by Name
        /// <summary>
        /// These are plain indexer lookups, so an unknown name throws KeyNotFoundException instead
        /// of returning null.
        /// </summary>
        public AnalogIn GetAnalogIn(string name) => _AnalogIns[name];
        public AnalogOut GetAnalogOut(string name) => _AnalogOuts[name];
        public GCIn GetGCIn(string name) => _GCIns[name];
        public GCOut GetGCOut(string name) => _GCOuts[name];
        public LED GetLED(string name) => _LEDs[name];
        public MPOSBit GetMPOSBit(string name) => _MPOSBits[name];
        public MultiPositionValve GetMultiPositionValve(string name) => _MultiPositionValves[name];
        public PressureSensor GetPressureSensor(string name) => _PressureSensors[name];
        public Solenoid GetSolenoid(string name) => _Solenoids[name];
        public TemperatureZone GetTemperatureZone(string name) => _TemperatureZones[name];
        public TwoPosValve GetTwoPosValve(string name) => _TwoPosValves[name];
        public VoltageSensor GetVoltageSensor(string name) => _VoltageSensors[name];

        /// <summary>
        /// Each returns the dictionary's live Values view, not a copy. Only six of the twelve
        /// categories have one of these getters.
        /// </summary>
        public IEnumerable<AnalogIn> GetAnalogIns() => _AnalogIns.Values;
        public IEnumerable<AnalogOut> GetAnalogOuts() => _AnalogOuts.Values;
        public IEnumerable<PressureSensor> GetPressureSensors() => _PressureSensors.Values;
        public IEnumerable<Solenoid> GetSolenoids() => _Solenoids.Values;
        public IEnumerable<TemperatureZone> GetTemperatureZones() => _TemperatureZones.Values;
        public IEnumerable<TwoPosValve> GetTwoPosValves() => _TwoPosValves.Values;

        /// <summary>
        /// The cast gives Concat a common element type. The chain is lazy, so every enumeration
        /// walks all twelve dictionaries again in this fixed order.
        /// </summary>
        IEnumerable<IComponentBase> GetAllComponents()
        {
            return _AnalogIns.Values.Cast<IComponentBase>().Concat(_AnalogOuts.Values).Concat(_GCIns.Values).Concat(_GCOuts.Values)
                .Concat(_MPOSBits.Values).Concat(_LEDs.Values).Concat(_PressureSensors.Values).Concat(_Solenoids.Values)
                .Concat(_TemperatureZones.Values).Concat(_TwoPosValves.Values).Concat(_VoltageSensors.Values).Concat(_MultiPositionValves.Values);
        }

        /// <summary>Republishes the current value of the component with this mapped name.</summary>
        public void RefreshComponent(string name)
        {
            ((IRefreshable)GetAllComponents().First(q => q.Name == name)).Refresh();
        }
        #endregion

        #region Settings
        /// <summary>
        /// Only stored here. This class never reads it.
        /// </summary>
        public void SetIsMPOSBitsEnabled(bool value)
        {
            IsMPOSBitsEnabled = value;
        }

        /// <summary>
        /// The Link handlers read this flag on every change, so switching it also affects links
        /// that were added earlier.
        /// </summary>
        public void SetIsVitualComponentsEnabled(bool value)
        {
            IsVirtualComponentsEnabled = value;
        }

        /// <summary>
        /// Makes the virtual component take each new value of the board component, both named as
        /// the map names them.
        /// </summary>
        public void AddLinkComponent(string componentName, string virtualComponentName)
        {
            // The category is chosen by the first dictionary that holds componentName, checked in
            // this order. A name found in none of them falls through to temperature zones, where
            // the lookup throws. The virtual name must be in the same dictionary; for example, a
            // solenoid name links two Solenoids as bool.
            if (_AnalogIns.ContainsKey(componentName))
                Link<double>(_AnalogIns[componentName], _AnalogIns[virtualComponentName]);
            else if (_AnalogOuts.ContainsKey(componentName))
                Link<byte>(_AnalogOuts[componentName], _AnalogOuts[virtualComponentName]);
            else if (_PressureSensors.ContainsKey(componentName))
                Link<double>(_PressureSensors[componentName], _PressureSensors[virtualComponentName]);
            else if (_Solenoids.ContainsKey(componentName))
                Link<bool>(_Solenoids[componentName], _Solenoids[virtualComponentName]);
            else
                Link<double>(_TemperatureZones[componentName], _TemperatureZones[virtualComponentName]);
        }

        /// <summary>
        /// The copy runs inside the component's PropertyChanged, so it happens synchronously on
        /// whatever thread changed the board value. Each call adds one more handler.
        /// </summary>
        void Link<T>(IComponentSetValue<T> component, IComponentSetValue<T> virtualComponent)
        {
            ((INotifyPropertyChanged)component).PropertyChanged += (sender, e) =>
            {
                // Only changes to Value are copied, and the flag is checked at each event, not
                // when the link is made.
                if (IsVirtualComponentsEnabled && e.PropertyName == nameof(component.Value))
                    virtualComponent.SetValue(component.Value);
            };
        }
        #endregion

        #region Calibration
        /// <summary>
        /// Writes the gain and zero of every calibrated component (analog ins, pressure and
        /// voltage sensors, temperature zones) to the board's calibration file; a failed write
        /// throws.
        /// </summary>
        public void SaveCalibrationData()
        {
            // Only these four categories carry gain and zero. Their items are written in this
            // order: analog ins, pressure, voltage, temperature.
            var collections = new CalibrationCollections();
            collections.CalibrationItems.AddRange(_AnalogIns.Values.Select(q => q.GetCalibrationItem()));
            collections.CalibrationItems.AddRange(_PressureSensors.Values.Select(q => q.GetCalibrationItem()));
            collections.CalibrationItems.AddRange(_VoltageSensors.Values.Select(q => q.GetCalibrationItem()));
            collections.CalibrationItems.AddRange(_TemperatureZones.Values.Select(q => q.GetCalibrationItem()));
            // The helper reports failure in its result rather than by throwing. That result is
            // turned into an exception that names the path and gives the error message.
            var result = new BelradorFileSerializationHelper().Serialize(CalibrationFilePath, collections);
            if (!result.WasSuccessful)
                throw new Exception($"Calibration not saved to {CalibrationFilePath}: {result.ErrorMessage}");
        }

        /// <summary>
        /// Sets the gain and zero saved for this board, by component key; without a file the
        /// components keep their defaults.
        /// </summary>
        void LoadCalibrationData()
        {
            // Any failure here, a missing file included, makes the method return quietly, unlike
            // saving.
            var result = new BelradorFileSerializationHelper().Deserialize<CalibrationCollections>(CalibrationFilePath);
            if (!result.WasSuccessful)
                return;

            // Add throws ArgumentException on a repeated Key, so keys must be unique across these
            // four categories together.
            var components = new Dictionary<string, ICalibrationItems>();
            foreach (var item in _AnalogIns.Values) components.Add(item.Key, item);
            foreach (var item in _PressureSensors.Values) components.Add(item.Key, item);
            foreach (var item in _VoltageSensors.Values) components.Add(item.Key, item);
            foreach (var item in _TemperatureZones.Values) components.Add(item.Key, item);

            // Items with another board number, or with a key this board lacks, are skipped. For
            // example, board 1 ignores items marked board 2.
            foreach (var item in result.DeserializedModel.CalibrationItems.Where(q => q.BoardNumber == BoardNumber && components.ContainsKey(q.Key)))
            {
                components[item.Key].Gain.SetValue(item.Gain);
                components[item.Key].Zero.SetValue(item.Zero);
            }
        }
        #endregion

        public override string ToString()
        {
            // Board 3 gives "Unicard3", the same text that begins its calibration file name.
            return $"Unicard{BoardNumber}";
        }

        public void Dispose()
        {
            // This guard makes later calls do nothing.
            if (_Disposed) return;
            // Each component is cast to IDisposable before disposal. _Disposed is set only after
            // the whole loop has finished.
            foreach (var component in GetAllComponents())
                ((IDisposable)component).Dispose();
            _Disposed = true;
        }
    }
}

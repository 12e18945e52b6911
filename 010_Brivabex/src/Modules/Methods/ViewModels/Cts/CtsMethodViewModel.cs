/*
 * Edits a CTS method by exposing each setting of a CtsMethodModel as a property that reads and
 * writes straight through to the model, many with range attributes. Changes flow one way: the
 * model raises PropertyChanged, Model_PropertyChanged re-raises that name here and flags a pending
 * save unless a file is loading, and this object's own PropertyChanged handler then runs
 * ValidateProperty for the name. When built with a configuration, it follows the oven type to show
 * or hide mixing-oven settings. After a file loads, older flush-volume data is patched, and
 * Dispose detaches every handler.
 */
using System.ComponentModel;
using System.Diagnostics;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Methods.Interfaces;
using Brivabex.Modules.Methods.Models.Cts;
using Prism.Events;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Directories;
using System.ComponentModel.DataAnnotations;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Modules.Methods.ViewModels.Cts
{
    /// <summary>
    /// The setpoint interfaces listed here are met by the same forwarding properties, so callers
    /// that see this object through any of them read and write the one underlying CtsMethodModel.
    /// </summary>
    public class CtsMethodViewModel :    
        IOViewModelBase<CtsMethodModel>,
        IFileViewModel<CtsMethodModel>,        
        ICtsMethodModel,
        IRotaryAutoSamplerSetpoints,
        IRotaryAutoSamplerMethodSetpoints,
        IE7650Setpoints
    {
        #region Fields

        /// <summary>
        /// Wraps the event aggregator and configuration passed to the internal constructor; it
        /// stays null when the parameterless constructor is used, and every use of it either checks
        /// for null or runs only on the configured path.
        /// </summary>
        private ConfigurationSub _Configuration;
        /// <summary>
        /// Backing value for IsMixingOvenVisible, derived from the configured oven type rather than
        /// stored in the method model.
        /// </summary>
        private bool _IsMixingOvenVisible;
        /// <summary>
        /// Backing field for Model; only assign it through the Model property, so the
        /// PropertyChanged handler moves with it.
        /// </summary>
        private CtsMethodModel _Model;
        /// <summary>
        /// Set once Dispose(true or false) has run, so a second Dispose does not unsubscribe or
        /// dispose the configuration wrapper again.
        /// </summary>
        private bool _Disposed;
        #endregion

        #region Ctor

        /// <summary>
        /// With no configuration, _Configuration stays null, so mixing-oven visibility is never
        /// computed and keeps its default of false. Design-time instances get default values and no
        /// event wiring.
        /// </summary>
        public CtsMethodViewModel()
        {
            if (IsDesignTime)
                InitializeForDesignTime();
            else
                Initialize();
        }

        /// <summary>
        /// _Configuration must be assigned before Initialize, because SubscribeToEvents only hooks
        /// configuration changes when it is non-null. UpdateIsMixingOvenVisible runs last because
        /// it reads _Configuration.OvenType.
        /// </summary>
        internal CtsMethodViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration) 
        {
            // At design time this constructor returns before building the configuration wrapper or
            // a model.
            if (IsDesignTime)
                return;

            _Configuration = new ConfigurationSub(eventAggregator,configuration);

            Initialize();
            UpdateIsMixingOvenVisible();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Like nearly every property below, this holds no state of its own: the get and set go to
        /// Model, and change notification comes back through Model_PropertyChanged rather than from
        /// this setter.
        /// </summary>
        public double Atmopshere
        {
            get { return Model.Atmopshere; }
            set { Model.Atmopshere = value; }
        }     

        /// <summary>
        /// The two numbers on each AllowZeroRange attribute are the bounds given for that setpoint.
        /// This first bulkhead's bounds are 30 to 150, while BulkHead2 uses 30 to 200.
        /// </summary>
        [AllowZeroRange(30, 150)]
        public double BulkHead1BakeOutTemperature
        {
            get { return Model.BulkHead1BakeOutTemperature; }
            set { Model.BulkHead1BakeOutTemperature = value; }
        }

        [AllowZeroRange(30, 150)]
        public double BulkHead1DesorbTemperature
        {
            get { return Model.BulkHead1DesorbTemperature; }
            set { Model.BulkHead1DesorbTemperature = value; }
        }

        [AllowZeroRange(30, 150)]
        public double BulkHead1M2PreheatTemperature
        {
            get { return Model.BulkHead1M2PreheatTemperature; }
            set { Model.BulkHead1M2PreheatTemperature = value; }
        }

        [AllowZeroRange(30, 150)]
        public double BulkHead1PreheatTemperature
        {
            get { return Model.BulkHead1PreheatTemperature; }
            set { Model.BulkHead1PreheatTemperature = value; }
        }

        [AllowZeroRange(30, 150)]
        public double BulkHead1TrappingTemperature
        {
            get { return Model.BulkHead1TrappingTemperature; }
            set { Model.BulkHead1TrappingTemperature = value; }
        }

        [AllowZeroRange(30, 200)]
        public double BulkHead2BakeOutTemperature
        {
            get { return Model.BulkHead2BakeOutTemperature; }
            set { Model.BulkHead2BakeOutTemperature = value; }
        }

        [AllowZeroRange(30, 200)]
        public double BulkHead2DesorbTemperature
        {
            get { return Model.BulkHead2DesorbTemperature; }
            set { Model.BulkHead2DesorbTemperature = value; }
        }

        [AllowZeroRange(30, 200)]
        public double BulkHead2M2InjectTemperature
        {
            get { return Model.BulkHead2M2InjectTemperature; }
            set { Model.BulkHead2M2InjectTemperature = value; }
        }

        [AllowZeroRange(30, 200)]
        public double BulkHead2TrappingTemperature
        {
            get { return Model.BulkHead2TrappingTemperature; }
            set { Model.BulkHead2TrappingTemperature = value; }
        }

        public double CalStdPreflushDuration
        {
            get { return Model.CalStdPreflushDuration; }
            set { Model.CalStdPreflushDuration = value; }
        }

        public double CalStdTrappingFlowRate
        {
            get { return Model.CalStdTrappingFlowRate; }
            set { Model.CalStdTrappingFlowRate = value; }
        }

        public double FlushPreFlushDuration
        {
            get { return Model.FlushPreFlushDuration; }
            set { Model.FlushPreFlushDuration = value; }
        }

        public double FlushTrappingFlowRate
        {
            get { return Model.FlushTrappingFlowRate; }
            set { Model.FlushTrappingFlowRate = value; }

        }

        public double FlushVolume
        {
            get { return Model.FlushVolume; }
            set { Model.FlushVolume = value; }
        }

        public GCReadyWaitOption GCReadyWaitOption
        {
            get { return Model.GCReadyWaitOption; }
            set { Model.GCReadyWaitOption = value; }
        }

        public GCSplitOption GCSplitOption
        {
            get { return Model.GCSplitOption; }
            set { Model.GCSplitOption = value; }
        }

        /// <summary>
        /// Unlike most temperatures here, the lower bound is 0, as it is for the other
        /// transfer-line and RAS temperatures.
        /// </summary>
        [AllowZeroRange(0, 160)]
        public double GCTransferLineTemperature
        {
            get { return Model.GCTransferLineTemperature; }
            set { Model.GCTransferLineTemperature = value; }
        }

        [AllowZeroRange(30, 165)]
        public double GripperTemperature
        {
            get { return Model.GripperTemperature; }
            set { Model.GripperTemperature = value; }
        }

        public double InjectionDuration
        {
            get { return Model.InjectionDuration; }
            set { Model.InjectionDuration = value; }
        }

        public double InstrumentVolume
        {
            get { return Model.InstrumentVolume; }
            set { Model.InstrumentVolume = value; }
        }

        public double IntStdPreflushDuration
        {
            get { return Model.IntStdPreflushDuration; }
            set { Model.IntStdPreflushDuration = value; }
        }

        public double IntStdTrappingFlowRate
        {
            get { return Model.IntStdTrappingFlowRate; }
            set { Model.IntStdTrappingFlowRate = value; }
        }

        public bool IsASPreFlushEnabled
        {
            get { return Model.IsASPreFlushEnabled; }
            set { Model.IsASPreFlushEnabled = value; }
        }
       
        public bool IsDowCryoFree
        {
            get { return Model.IsDowCryoFree; }
            set { Model.IsDowCryoFree = value; }
        }

        public bool IsExtendedGCSplitValveEnabled
        {
            get { return Model.IsExtendedGCSplitValveEnabled; }
            set { Model.IsExtendedGCSplitValveEnabled = value; }

        }

        public bool IsM2FlushEnabled
        {
            get { return Model.IsM2FlushEnabled; }
            set { Model.IsM2FlushEnabled = value; }
        }

        /// <summary>
        /// Read-only to callers. It is changed only by UpdateIsMixingOvenVisible through
        /// SetProperty, so it is not part of the saved model.
        /// </summary>
        public bool IsMixingOvenVisible
        {
            get { return _IsMixingOvenVisible; }
            private set { SetProperty(ref _IsMixingOvenVisible, value); }
        }

        public bool IsPostInjectionDelayGCSplitValveEnabled
        {
            get { return Model.IsPostInjectionDelayGCSplitValveEnabled; }
            set { Model.IsPostInjectionDelayGCSplitValveEnabled = value; }
        }

        public bool IsPresCompCalcEnabled
        {
            get { return Model.IsPresCompCalcEnabled; }
            set { Model.IsPresCompCalcEnabled = value; }
        }

        public bool IsPressureReductionEnabled
        {
            get { return Model.IsPressureReductionEnabled; }
            set { Model.IsPressureReductionEnabled = value; }
        }

        public bool IsPulseVacuumBakeOutEnabled
        {
            get { return Model.IsPulseVacuumBakeOutEnabled; }
            set { Model.IsPulseVacuumBakeOutEnabled = value; }
        }

        public bool IsSampleHeated   
        {
            get { return Model.IsSampleHeated; }
            set { Model.IsSampleHeated = value; }
        }

        public bool IsSweepPurgeInletFlushEnabled
        {
            get { return Model.IsSweepPurgeInletFlushEnabled; }
            set { Model.IsSweepPurgeInletFlushEnabled = value; }
        }

        public bool IsSystemPulseEvacEnabled 
        {
            get { return Model.IsSystemPulseEvacEnabled; }
            set { Model.IsSystemPulseEvacEnabled = value; }
        }


        public bool IsTwoStageBakeOutEnabled 
        {
            get { return Model.IsTwoStageBakeOutEnabled; }
            set { Model.IsTwoStageBakeOutEnabled = value; }
        }


        public bool IsWaitForGripperEnabled 
        {
            get { return Model.IsWaitForGripperEnabled; }
            set { Model.IsWaitForGripperEnabled = value; }
        }


        public bool IsWaitForLoopValveBlockEnabled 
        {
            get { return Model.IsWaitForLoopValveBlockEnabled; }
            set { Model.IsWaitForLoopValveBlockEnabled = value; }
        }

        public bool IsWaitForOvenEnabled
        {
            get { return Model.IsWaitForOvenEnabled; }
            set { Model.IsWaitForOvenEnabled = value; }
        }
        public bool IsWaitForTransferLineEnabled
        {
            get { return Model.IsWaitForTransferLineEnabled; }
            set { Model.IsWaitForTransferLineEnabled = value; }
        }

        public bool IsWaitForTransferLineTo7200Enabled
        {
            get { return Model.IsWaitForTransferLineTo7200Enabled; }
            set { Model.IsWaitForTransferLineTo7200Enabled = value; }
        }

        public bool IsWaitJunctionBlockEnabled
        {
            get { return Model.IsWaitJunctionBlockEnabled; }
            set { Model.IsWaitJunctionBlockEnabled = value; }
        }

        [AllowZeroRange(30, 165)]
        public double JunctionBlockTemperature
        {
            get { return Model.JunctionBlockTemperature; }
            set { Model.JunctionBlockTemperature = value; }
        }

        public double LargeSampleFlushVolume
        {
            get { return Model.LargeSampleFlushVolume; }
            set { Model.LargeSampleFlushVolume = value; }
        }

        [AllowZeroRange(30, 165)]
        public double LoopValveBlockTemperature
        {
            get { return Model.LoopValveBlockTemperature; }
            set { Model.LoopValveBlockTemperature = value; }
        }

        /// <summary>
        /// DataAnnotations Range is inclusive, so 0 and 100 both pass, and the given ErrorMessage
        /// replaces the default text when validation fails.
        /// </summary>
        [Range(0, 100, ErrorMessage = "M1 Cool Purge Volume must be between 0cc and 100cc")]
        public double M1CoolPurgeVolume
        {
            get { return Model.M1CoolPurgeVolume; }
            set { Model.M1CoolPurgeVolume = value; }
        }

        /// <summary>
        /// A plain Range with no zero allowance: 0 fails here, unlike the AllowZeroRange
        /// temperatures.
        /// </summary>
        [Range(30.0, 210.0)]
        public double M1MidRampTemperature
        {
            get { return Model.M1MidRampTemperature; }
            set { Model.M1MidRampTemperature = value; }
        }

        /// <summary>
        /// Inclusive 0 to 5.0. The int literal 0 resolves this to the double overload together with
        /// 5.0.
        /// </summary>
        [Range(0, 5.0)]
        public double M1PreheatHoldDuration
        {
            get { return Model.M1PreheatHoldDuration; }
            set { Model.M1PreheatHoldDuration = value; }
        }

        /// <summary>
        /// The getter ignores the model and reports 10, and the setter discards the incoming value
        /// and writes 10 into the model. Reading this property therefore always yields 10, whatever
        /// the model held after a file load.
        /// </summary>
        public double M1M2TrappingFlowRate
        {
            get { return 10; }
            set { Model.M1M2TrappingFlowRate = 10; }
        }

        public double M1M2Volume
        {
            get { return Model.M1M2Volume; }
            set { Model.M1M2Volume = value; }
        }

        public double M2BakeOutDuration
        {
            get { return Model.M2BakeOutDuration; }
            set { Model.M2BakeOutDuration = value; }
        }

        /// <summary>
        /// An int, unlike the double setpoints around it, and it carries no range attribute.
        /// </summary>
        public int MixingOvenPercentage
        {
            get { return Model.MixingOvenPercentage;}
            set { Model.MixingOvenPercentage = value; }
        }

        [AllowZeroRange(30, 100)]
        public double MixingOvenTemperature
        {
            get { return Model.MixingOvenTemperature; }
            set { Model.MixingOvenTemperature = value; }
        }

        public double OvenPreheatDuration
        {
            get { return Model.OvenPreheatDuration; }
            set { Model.OvenPreheatDuration = value; }
        }

        [AllowZeroRange(30, 190)]
        public double OvenTemperature
        {
            get { return Model.OvenTemperature;}
            set { Model.OvenTemperature = value; }
        }

        public double PostInjectDelayDuration
        {
            get { return Model.PostInjectDelayDuration; }
            set { Model.PostInjectDelayDuration = value; }
        }

        public double PreM1GasFlushDuration
        {
            get { return Model.PreM1GasFlushDuration; }
            set { Model.PreM1GasFlushDuration = value; }
        }


        public double PressureReductionSetpoint
        {
            get { return Model.PressureReductionSetpoint; }
            set { Model.PressureReductionSetpoint = value; }
        }
        

        public double PulseEvacAttempts
        {
            get { return Model.PulseEvacAttempts; }
            set { Model.PulseEvacAttempts = value; }
        }

        public double PulseEvacInletCutOff
        {
            get { return Model.PulseEvacInletCutOff; }
            set { Model.PulseEvacInletCutOff = value; }
        }

        public double PulseEvacReservoir 
        {
            get { return Model.PulseEvacReservoir; }
            set { Model.PulseEvacReservoir = value; }
        }

        public double PulseEvacReservoirCutOff 
        {
            get { return Model.PulseEvacReservoirCutOff; }
            set { Model.PulseEvacReservoirCutOff = value; }
        }

        public double PulseEvacReservoirDiff 
        {
            get { return Model.PulseEvacReservoirDiff; }
            set { Model.PulseEvacReservoirDiff = value; }
        }


        public PulseEvacMode PulseEvacType 
        {
            get { return Model.PulseEvacType; }
            set { Model.PulseEvacType = value; }
        }

        public double PulseEvacVolumeCutOff 
        {
            get { return Model.PulseEvacVolumeCutOff; }
            set { Model.PulseEvacVolumeCutOff = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS1SampleTemperature
        {
            get { return Model.RAS1SampleTemperature; }
            set { Model.RAS1SampleTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS1TransferLineTemperature
        {
            get { return Model.RAS1TransferLineTemperature; }
            set { Model.RAS1TransferLineTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS1ValveTemperature
        {
            get { return Model.RAS1ValveTemperature; }
            set { Model.RAS1ValveTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS2SampleTemperature
        {
            get { return Model.RAS2SampleTemperature; }
            set { Model.RAS2SampleTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS2TransferLineTemperature
        {
            get { return Model.RAS2TransferLineTemperature; }
            set { Model.RAS2TransferLineTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS2ValveTemperature
        {
            get { return Model.RAS2ValveTemperature; }
            set { Model.RAS2ValveTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS3SampleTemperature
        {
            get { return Model.RAS3SampleTemperature; }
            set { Model.RAS3SampleTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS3TransferLineTemperature
        {
            get { return Model.RAS3TransferLineTemperature; }
            set { Model.RAS3TransferLineTemperature = value; }
        }

        [AllowZeroRange(0, 130)]
        public double RAS3ValveTemperature
        {
            get { return Model.RAS3ValveTemperature; }
            set { Model.RAS3ValveTemperature = value; }
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockBakeOutTemperature
        {
            get { return Model.RotaryValveBlockBakeOutTemperature; }
            set { Model.RotaryValveBlockBakeOutTemperature = value; }
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockM1M2Temperature
        {
            get { return Model.RotaryValveBlockM1M2Temperature; }
            set { Model.RotaryValveBlockM1M2Temperature = value; }
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockM1PreheatTemperature
        {
            get { return Model.RotaryValveBlockM1PreheatTemperature; }
            set { Model.RotaryValveBlockM1PreheatTemperature = value; }
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockM2PreheatTemperature
        {
            get { return Model.RotaryValveBlockM2PreheatTemperature; }
            set { Model.RotaryValveBlockM2PreheatTemperature = value; }
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockTemperature
        {
            get { return Model.RotaryValveBlockTemperature; }
            set { Model.RotaryValveBlockTemperature = value; }
        }

        public double SampleLoopFlushDuration
        {
            get { return  Model.SampleLoopFlushDuration; }
            set { Model.SampleLoopFlushDuration = value; }
        }

        public double SamplePreflushDuration
        {
            get { return Model.SamplePreflushDuration; }
            set { Model.SamplePreflushDuration = value; }
        }

        [AllowZeroRange(0, 130)]
        public double SampleTransferLineTemperature
        {
            get { return Model.SampleTransferLineTemperature; }
            set { Model.SampleTransferLineTemperature = value; }
        }

        public double SampleTrappingFlowRate
        {
            get { return Model.SampleTrappingFlowRate; }
            set { Model.SampleTrappingFlowRate = value; }
        }

        public double SmallSampleFlushVolume
        {
            get { return Model.SmallSampleFlushVolume; }
            set { Model.SmallSampleFlushVolume = value; }
        }

        public double StageTwoBakeOutDuration
        {
            get { return Model.StageTwoBakeOutDuration; }
            set { Model.StageTwoBakeOutDuration = value; }
        }

        /// <summary>
        /// Bounds 0 to 10, far below the other temperature bounds in this class.
        /// </summary>
        [AllowZeroRange(0,10)]
        public double StageTwoBakeOutTemperature
        {
            get { return Model.StageTwoBakeOutTemperature; }
            set { Model.StageTwoBakeOutTemperature = value; }
        }


        /// <summary>
        /// TCAux1, TCAux2 and their enable flags are plain auto-properties held on this object, not
        /// in Model. Setting them raises no PropertyChanged, triggers no validation and does not
        /// set RequireSave.
        /// </summary>
        public double TCAux1 { get; set; }

        public bool TCAux1IsEnabled { get; set; }

        public double TCAux2 { get; set; }

        public bool TCAux2IsEnabled { get; set; }
        [AllowZeroRange(0, 160)]
        public double TransferLineTemperature
        {
            get { return Model.TransferLineTemperature;}
            set { Model.TransferLineTemperature = value; }
        }

        [AllowZeroRange(0, 160)]
        public double TransferLineTo7200Temperature
        {
            get { return Model.TransferLineTo7200Temperature; }
            set { Model.TransferLineTo7200Temperature = value; }
        }

        /// <summary>
        /// Trap1 temperatures are bounded 30 to 210, Trap2 temperatures 30 to 240.
        /// </summary>
        [AllowZeroRange(30, 210)]
        public double Trap1BakeOutTemperature
        {
            get { return Model.Trap1BakeOutTemperature; }
            set { Model.Trap1BakeOutTemperature = value; }
        }

        [AllowZeroRange(30, 210)]
        public double Trap1DesorbTemperature
        {
            get { return Model.Trap1DesorbTemperature; }
            set { Model.Trap1DesorbTemperature = value; }
        }

        [AllowZeroRange(30, 210)]
        public double Trap1PreheatTemperature
        {
            get { return Model.Trap1PreheatTemperature; }
            set { Model.Trap1PreheatTemperature = value; }
        }

        [AllowZeroRange(30, 210)]
        public double Trap1TrappingTemperature
        {
            get { return Model.Trap1TrappingTemperature; }
            set { Model.Trap1TrappingTemperature = value; }
        }

        [AllowZeroRange(30, 240)]
        public double Trap2BakeOutTemperature
        {
            get { return Model.Trap2BakeOutTemperature; }
            set { Model.Trap2BakeOutTemperature = value; }
        }

        [AllowZeroRange(30, 240)]
        public double Trap2DesorbTemperature
        {
            get { return Model.Trap2DesorbTemperature; }
            set { Model.Trap2DesorbTemperature = value; }
        }

        [AllowZeroRange(30, 240)]
        public double Trap2M1M2Temperature
        {
            get { return Model.Trap2M1M2Temperature; }
            set { Model.Trap2M1M2Temperature = value; }
        }

        /// <summary>
        /// Despite being a duration, it uses the same 30 to 240 numbers as the Trap2 temperatures,
        /// but with Range, so 0 is rejected.
        /// </summary>
        [Range(30.0, 240.0)]
        public double Trap2M2M3Duration
        {
            get { return Model.Trap2M2M3Duration; }
            set { Model.Trap2M2M3Duration = value; }
        }

        public double Trap2PreheatDuration
        {
            get { return Model.Trap2PreheatDuration; }
            set { Model.Trap2PreheatDuration = value; }
        }

        [AllowZeroRange(30, 240)]
        public double Trap2PreheatTemperature
        {
            get { return Model.Trap2PreheatTemperature; }
            set { Model.Trap2PreheatTemperature = value; }
        }

        [AllowZeroRange(30, 240)]
        public double Trap2TrappingTemperature
        {
            get { return Model.Trap2TrappingTemperature; }
            set { Model.Trap2TrappingTemperature = value; }
        }

        /// <summary>
        /// Swapping the model moves the handler: the old model is detached first, so its later
        /// changes no longer mark this method as needing a save, then the new one is attached.
        /// Assigning null only detaches.
        /// </summary>
        protected override CtsMethodModel Model 
        {
            get { return _Model; }
            set
            {
                // Without this removal, a replaced model would keep forwarding its changes here
                // and setting RequireSave.
                if (_Model != null) 
                    _Model.PropertyChanged -= Model_PropertyChanged;
                
                _Model = value;

                if(_Model != null) 
                    _Model.PropertyChanged += Model_PropertyChanged;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Order matters. The base-class defaults and PreventInvalidValuesOnFileLoad run before any
        /// model exists. Assigning Model then attaches Model_PropertyChanged, and SubscribeToEvents
        /// comes last. SetDefaultValues is not called here, unlike the design-time path.
        /// </summary>
        private void Initialize()
        {
            DefaultExtension = "CTS";
            DefaultSelectedExportFormat = "CTS";
            DefaultFolder = Paths.Current.Methods;
            
            PreventInvalidValuesOnFileLoad();

            // Goes through the Model setter, so this new model's changes already reach
            // Model_PropertyChanged before the view model's own handlers are added.
            Model = new CtsMethodModel();
            SubscribeToEvents();
        }

        /// <summary>
        /// Gives the designer a model filled by SetDefaultValues. No handlers are subscribed, so
        /// nothing here validates or tracks saves.
        /// </summary>
        private void InitializeForDesignTime()
        {
            DefaultExtension = "CTS";
            DefaultSelectedExportFormat = "CTS";
            DefaultFolder = Paths.Current.Methods;

            Model = new CtsMethodModel();
            Model.SetDefaultValues();
        }

        /// <summary>
        /// The PropertyChanged subscription here is what connects re-raised model changes to
        /// ValidateProperty. FileLoaded runs the compatibility patch after each load.
        /// </summary>
        private void SubscribeToEvents()
        {
            PropertyChanged += MethodViewModel_PropertyChanged;
            FileLoaded += CtsMethodViewModel_FileLoaded;

            if (_Configuration != null)
                _Configuration.PropertyChanged += _Configuration_PropertyChanged;
        }

        /// <summary>
        /// Mirrors SubscribeToEvents exactly, so each handler added there is removed here. Dispose
        /// calls it at most once.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            PropertyChanged -= MethodViewModel_PropertyChanged;
            FileLoaded -= CtsMethodViewModel_FileLoaded;

            if (_Configuration != null)
                _Configuration.PropertyChanged -= _Configuration_PropertyChanged;
        }

        /// <summary>
        /// If no model exists yet, one is created through the Model setter, so it is hooked before
        /// defaults are applied. Any PropertyChanged the model raises while resetting then flows
        /// through Model_PropertyChanged and can set RequireSave.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
                Model = new CtsMethodModel();

            Model.SetDefaultValues();
        }

        /// <summary>
        /// Returns whatever CtsMethodModel.ShallowClone produces from the current model, without
        /// touching this view model's state or subscriptions.
        /// </summary>
        public CtsMethodModel ShallowCloneOfUnderLyingModel()
        {
            return Model.ShallowClone();
        }

        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Only a change of OvenType reaches UpdateIsMixingOvenVisible from here. Visibility is also
        /// computed once when the view model is built with a configuration.
        /// </summary>
        private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is compared as a literal string, so it must match the property name that
            // ConfigurationSub raises exactly.
            if (e.PropertyName == "OvenType")
                UpdateIsMixingOvenVisible();
        }

        /// <summary>
        /// Example: a file with FlushVolume 50 and both sample flush volumes 0 gets Small 100 and
        /// Large 30 and is saved straight back to FileName. A file where either sample volume is
        /// non-zero, or FlushVolume is 0, is left as loaded.
        /// </summary>
        private void CtsMethodViewModel_FileLoaded(object sender, string fileName)
        {
            // these were changed in configuration and should not be part of the method.
            // here for backwards compatibility
            if (FlushVolume > 0 &&
                LargeSampleFlushVolume == 0 &&
                SmallSampleFlushVolume == 0)
            {
                // These assignments go through the model, so they raise PropertyChanged and pass
                // through Model_PropertyChanged like any edit.
                SmallSampleFlushVolume = 100;
                LargeSampleFlushVolume = 30;

                // Uses the FileName property rather than the handler's fileName argument as the
                // save target.
                SaveToPath(FileName);
            }

            // junction block is not used.
            IsWaitJunctionBlockEnabled = false;
        }

        /// <summary>
        /// Runs for every PropertyChanged this object raises, both re-raised model properties and
        /// IsMixingOvenVisible. A throwing validation is written to Trace, with message and stack
        /// trace, and swallowed, so a bad property name or validator cannot break the setter that
        /// raised it.
        /// </summary>
        private void MethodViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                ValidateProperty(e.PropertyName);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Re-raises the model's property name unchanged, which works because each forwarding
        /// property here has the same name as its model property. That re-raise is what reaches
        /// MethodViewModel_PropertyChanged and validation.
        /// </summary>
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);

            // While a file is loading, changes are still announced and validated, but they do not
            // count as unsaved edits.
            if (IsFileLoading)
                return;

            // Any edit outside loading marks the method dirty and blanks the saved-at text, until
            // the base class records a new save.
            RequireSave = true;
            FileSavedAt = string.Empty;
        }

        #endregion

        #region Update Methods
        /// <summary>
        /// Only OvenTypes.Mixing shows the mixing-oven settings. Every other oven type hides them.
        /// It needs a non-null _Configuration, which holds on both paths that call it.
        /// </summary>
        private void UpdateIsMixingOvenVisible()
        {
            if (_Configuration.OvenType == OvenTypes.Mixing)
                IsMixingOvenVisible = true;
            else
                IsMixingOvenVisible = false;
        }

        #endregion

        /// <summary>
        /// Forwards to the model like the other setpoints and so takes part in the same notify,
        /// validate and dirty-tracking path.
        /// </summary>
        public bool IsM2PreDesorbH2OEliminationEnabled
        {
            get { return Model.IsM2PreDesorbH2OEliminationEnabled; }
            set { Model.IsM2PreDesorbH2OEliminationEnabled = value; }
        }

        /// <summary>
        /// Handlers and the configuration wrapper are released only when disposing is true and only
        /// on the first call. base.Dispose is still called every time, including repeats.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(!_Disposed)
            {
                if(disposing)
                {
                    UnsubscribeFromEvents();
                    // The null check covers instances built without a configuration.
                    _Configuration?.Dispose();
                }

                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }   
}

/*
 * Exposes the settings of a C2 method for editing, file handling and validation by wrapping a
 * C2MethodModel. Nearly every property reads and writes straight through to the model. When the
 * model raises PropertyChanged, Model_PropertyChanged re-raises the same name on the view model.
 * That in turn runs ValidateProperty and, outside file loading, marks the method as needing a
 * save. A ConfigurationSub, present only when the internal constructor runs outside design time,
 * supplies the oven type that decides IsMixingOvenVisible. After a file loads, flush volumes may
 * be filled in and saved back, and the junction block wait is switched off.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Methods.Interfaces;
using Brivabex.Modules.Methods.Models.C2;
using Prism.Events;

namespace Brivabex.Modules.Methods.ViewModels.C2
{
    /// <summary>
    /// Several setpoint interfaces are implemented over the same properties, so code holding any of
    /// them reads and writes the one C2MethodModel held in _Model.
    /// </summary>
    public class C2MethodViewModel : IOViewModelBase<C2MethodModel>, IFileViewModel<C2MethodModel>, IC2MethodModel,
        Brivabex.Modules.Methods.Interfaces.IRotaryAutoSamplerSetpoints, IRotaryAutoSamplerMethodSetpoints, IE7650Setpoints
    {
        /// <summary>
        /// Null when the parameterless constructor was used or the internal constructor ran at
        /// design time; every dereference outside UpdateIsMixingOvenVisible is guarded by a null
        /// check or a null-conditional call.
        /// </summary>
        private readonly ConfigurationSub _Configuration;

        /// <summary>
        /// Backing field for IsMixingOvenVisible; it is derived from the configuration rather than
        /// stored in the method, and it stays false when there is no configuration.
        /// </summary>
        private bool _IsMixingOvenVisible;
        /// <summary>
        /// Written only through the Model property so the model's PropertyChanged handler moves
        /// with it whenever the model is replaced.
        /// </summary>
        private C2MethodModel _Model;
        /// <summary>
        /// Set once Dispose(bool) has run its body, so later Dispose calls skip the unsubscribing
        /// and disposing.
        /// </summary>
        private bool _Disposed;

        /// <summary>
        /// Used without a configuration. At design time the model is filled with defaults so a
        /// designer shows values. At run time Initialize creates an empty model and _Configuration
        /// stays null, so the configuration handler is never hooked.
        /// </summary>
        public C2MethodViewModel()
        {
            if (IsDesignTime)
                InitializeForDesignTime();
            else
                Initialize();
        }

        /// <summary>
        /// At design time this returns at once, leaving the model, file defaults and event hooks
        /// unset.
        /// </summary>
        internal C2MethodViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration)
        {
            if (IsDesignTime) return;

            // Must be assigned before Initialize, because SubscribeToEvents hooks the
            // configuration's PropertyChanged only when _Configuration is non-null.
            _Configuration = new ConfigurationSub(eventAggregator, configuration);

            // Initialize creates the model and hooks every handler before the visibility below is
            // computed.
            Initialize();
            // Sets the starting visibility from the current oven type; later changes arrive
            // through _Configuration_PropertyChanged.
            UpdateIsMixingOvenVisible();
        }

        #region Implementation of IC2MethodModel

        /// <summary>
        /// Like most properties below, a pass-through: the getter reads Model and the setter writes
        /// Model. Change notification, validation and RequireSave therefore come from
        /// Model_PropertyChanged when the model raises its own PropertyChanged, not from this
        /// setter.
        /// </summary>
        public double Atmopshere
        {
            get => Model.Atmopshere;
            set => Model.Atmopshere = value;
        }

        /// <summary>
        /// Bounds are attached per setting with AllowZeroRange and differ by group: 30 to 170 for
        /// the bulkhead and rotary valve block temperatures, 0 to 230 or 0 to 225 for the C2 ones.
        /// </summary>
        [AllowZeroRange(30, 170)]
        public double BulkHead1BakeOutTemperature
        {
            get => Model.BulkHead1BakeOutTemperature;
            set => Model.BulkHead1BakeOutTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead1DesorbTemperature
        {
            get => Model.BulkHead1DesorbTemperature;
            set => Model.BulkHead1DesorbTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead1M2PreheatTemperature
        {
            get => Model.BulkHead1M2PreheatTemperature;
            set => Model.BulkHead1M2PreheatTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead1PreheatTemperature
        {
            get => Model.BulkHead1PreheatTemperature;
            set => Model.BulkHead1PreheatTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead1TrappingTemperature
        {
            get => Model.BulkHead1TrappingTemperature;
            set => Model.BulkHead1TrappingTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead2BakeOutTemperature
        {
            get => Model.BulkHead2BakeOutTemperature;
            set => Model.BulkHead2BakeOutTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead2DesorbTemperature
        {
            get => Model.BulkHead2DesorbTemperature;
            set => Model.BulkHead2DesorbTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead2M2InjectTemperature
        {
            get => Model.BulkHead2M2InjectTemperature;
            set => Model.BulkHead2M2InjectTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double BulkHead2TrappingTemperature
        {
            get => Model.BulkHead2TrappingTemperature;
            set => Model.BulkHead2TrappingTemperature = value;
        }

        /// <summary>
        /// C2 trap temperatures carry 0 to 230, while the C2 column temperatures below carry 0 to
        /// 225.
        /// </summary>
        [AllowZeroRange(0, 230)]
        public double C2BakeOutTemperature
        {
            get => Model.C2BakeOutTemperature;
            set => Model.C2BakeOutTemperature = value;
        }

        [AllowZeroRange(0, 225)]
        public double C2ColumnBakeOutTemperature
        {
            get => Model.C2ColumnBakeOutTemperature;
            set => Model.C2ColumnBakeOutTemperature = value;
        }

        [AllowZeroRange(0, 225)]
        public double C2ColumnInjectionTemperature
        {
            get => Model.C2ColumnInjectionTemperature;
            set => Model.C2ColumnInjectionTemperature = value;
        }

        /// <summary>
        /// No range attribute here, unlike the column temperatures around it; the same holds for
        /// most durations, flow rates and volumes.
        /// </summary>
        public double C2ColumnPreheatDuration
        {
            get => Model.C2ColumnPreheatDuration;
            set => Model.C2ColumnPreheatDuration = value;
        }

        [AllowZeroRange(0, 100)]
        public double C2ColumnRampPercentage
        {
            get => Model.C2ColumnRampPercentage;
            set => Model.C2ColumnRampPercentage = value;
        }

        /// <summary>
        /// Has no range attribute, unlike the other C2 column temperatures.
        /// </summary>
        public double C2ColumnSeperationTemperature
        {
            get => Model.C2ColumnSeperationTemperature;
            set => Model.C2ColumnSeperationTemperature = value;
        }

        [AllowZeroRange(0, 225)]
        public double C2ColumnTrappingTemperature
        {
            get => Model.C2ColumnTrappingTemperature;
            set => Model.C2ColumnTrappingTemperature = value;
        }

        [AllowZeroRange(0, 230)]
        public double C2DesorbTemperature
        {
            get => Model.C2DesorbTemperature;
            set => Model.C2DesorbTemperature = value;
        }

        [AllowZeroRange(0, 230)]
        public double C2PreheatTemperature
        {
            get => Model.C2PreheatTemperature;
            set => Model.C2PreheatTemperature = value;
        }

        [AllowZeroRange(0, 230)]
        public double C2TrappingTemperature
        {
            get => Model.C2TrappingTemperature;
            set => Model.C2TrappingTemperature = value;
        }

        public double C2TrapSeperationDuration
        {
            get => Model.C2TrapSeperationDuration;
            set => Model.C2TrapSeperationDuration = value;
        }

        public double C2TrapTransferDuration
        {
            get => Model.C2TrapTransferDuration;
            set => Model.C2TrapTransferDuration = value;
        }

        public double CalStdPreflushDuration
        {
            get => Model.CalStdPreflushDuration;
            set => Model.CalStdPreflushDuration = value;
        }

        public double CalStdTrappingFlowRate
        {
            get => Model.CalStdTrappingFlowRate;
            set => Model.CalStdTrappingFlowRate = value;
        }

        public double FlushPreFlushDuration
        {
            get => Model.FlushPreFlushDuration;
            set => Model.FlushPreFlushDuration = value;
        }

        public double FlushTrappingFlowRate
        {
            get => Model.FlushTrappingFlowRate;
            set => Model.FlushTrappingFlowRate = value;
        }

        public double FlushVolume
        {
            get => Model.FlushVolume;
            set => Model.FlushVolume = value;
        }

        /// <summary>
        /// Enum-typed pass-through; the chosen option is stored in the model as given.
        /// </summary>
        public GCReadyWaitOption GCReadyWaitOption
        {
            get => Model.GCReadyWaitOption;
            set => Model.GCReadyWaitOption = value;
        }

        [AllowZeroRange(0, 140)]
        public double GCTransferLineTemperature
        {
            get => Model.GCTransferLineTemperature;
            set => Model.GCTransferLineTemperature = value;
        }

        /// <summary>
        /// Gripper, junction block and loop valve block temperatures share the 30 to 165 bound.
        /// </summary>
        [AllowZeroRange(30, 165)]
        public double GripperTemperature
        {
            get => Model.GripperTemperature;
            set => Model.GripperTemperature = value;
        }

        public double InjectionDuration
        {
            get => Model.InjectionDuration;
            set => Model.InjectionDuration = value;
        }

        public double InstrumentVolume
        {
            get => Model.InstrumentVolume;
            set => Model.InstrumentVolume = value;
        }

        public double IntStdPreflushDuration
        {
            get => Model.IntStdPreflushDuration;
            set => Model.IntStdPreflushDuration = value;
        }

        public double IntStdTrappingFlowRate
        {
            get => Model.IntStdTrappingFlowRate;
            set => Model.IntStdTrappingFlowRate = value;
        }

        public bool IsASPreFlushEnabled
        {
            get => Model.IsASPreFlushEnabled;
            set => Model.IsASPreFlushEnabled = value;
        }

        public bool IsDowCryoFree
        {
            get => Model.IsDowCryoFree;
            set => Model.IsDowCryoFree = value;
        }

        public bool IsExtendedGCSplitValveEnabled
        {
            get => Model.IsExtendedGCSplitValveEnabled;
            set => Model.IsExtendedGCSplitValveEnabled = value;
        }

        public bool IsM2FlushEnabled
        {
            get => Model.IsM2FlushEnabled;
            set => Model.IsM2FlushEnabled = value;
        }

        /// <summary>
        /// The setter is private and goes through SetProperty instead of the model, so changes to
        /// it never pass through Model_PropertyChanged.
        /// </summary>
        public bool IsMixingOvenVisible
        {
            get => _IsMixingOvenVisible;
            private set => SetProperty(ref _IsMixingOvenVisible, value);
        }

        public bool IsPostInjectionDelayGCSplitValveEnabled
        {
            get => Model.IsPostInjectionDelayGCSplitValveEnabled;
            set => Model.IsPostInjectionDelayGCSplitValveEnabled = value;
        }

        public bool IsPresCompCalcEnabled
        {
            get => Model.IsPresCompCalcEnabled;
            set => Model.IsPresCompCalcEnabled = value;
        }

        public bool IsPulseVacuumBakeOutEnabled
        {
            get => Model.IsPulseVacuumBakeOutEnabled;
            set => Model.IsPulseVacuumBakeOutEnabled = value;
        }

        public bool IsSampleHeated
        {
            get => Model.IsSampleHeated;
            set => Model.IsSampleHeated = value;
        }

        public bool IsTwoStageBakeOutEnabled
        {
            get => Model.IsTwoStageBakeOutEnabled;
            set => Model.IsTwoStageBakeOutEnabled = value;
        }

        public bool IsWaitForGripperEnabled
        {
            get => Model.IsWaitForGripperEnabled;
            set => Model.IsWaitForGripperEnabled = value;
        }

        public bool IsWaitForLoopValveBlockEnabled
        {
            get => Model.IsWaitForLoopValveBlockEnabled;
            set => Model.IsWaitForLoopValveBlockEnabled = value;
        }

        public bool IsWaitForOvenEnabled
        {
            get => Model.IsWaitForOvenEnabled;
            set => Model.IsWaitForOvenEnabled = value;
        }

        public bool IsWaitForTransferLineEnabled
        {
            get => Model.IsWaitForTransferLineEnabled;
            set => Model.IsWaitForTransferLineEnabled = value;
        }

        public bool IsWaitForTransferLineTo7200Enabled
        {
            get => Model.IsWaitForTransferLineTo7200Enabled;
            set => Model.IsWaitForTransferLineTo7200Enabled = value;
        }

        public bool IsWaitJunctionBlockEnabled
        {
            get => Model.IsWaitJunctionBlockEnabled;
            set => Model.IsWaitJunctionBlockEnabled = value;
        }

        [AllowZeroRange(30, 165)]
        public double JunctionBlockTemperature
        {
            get => Model.JunctionBlockTemperature;
            set => Model.JunctionBlockTemperature = value;
        }

        public double LargeSampleFlushVolume
        {
            get => Model.LargeSampleFlushVolume;
            set => Model.LargeSampleFlushVolume = value;
        }

        [AllowZeroRange(30, 165)]
        public double LoopValveBlockTemperature
        {
            get => Model.LoopValveBlockTemperature;
            set => Model.LoopValveBlockTemperature = value;
        }

        /// <summary>
        /// Uses the standard DataAnnotations Range, an inclusive 0 to 100 bound with its own error
        /// message, instead of AllowZeroRange.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0, 100, ErrorMessage = "M1 Cool Purge Volume must be between 0cc and 100cc")]
        public double M1CoolPurgeVolume
        {
            get => Model.M1CoolPurgeVolume;
            set => Model.M1CoolPurgeVolume = value;
        }

        /// <summary>
        /// Does not pass through. The getter always returns 10, and the setter stores 10 in the
        /// model whatever value is assigned; for example, assigning 25 still stores 10.
        /// </summary>
        public double M1M2TrappingFlowRate
        {
            get => 10;
            set => Model.M1M2TrappingFlowRate = 10;
        }

        public double M1M2Volume
        {
            get => Model.M1M2Volume;
            set => Model.M1M2Volume = value;
        }

        [AllowZeroRange(30, 210)]
        public double M1MidRampTemperature
        {
            get => Model.M1MidRampTemperature;
            set => Model.M1MidRampTemperature = value;
        }

        [AllowZeroRange(0, 5)]
        public double M1PreheatHoldDuration
        {
            get => Model.M1PreheatHoldDuration;
            set => Model.M1PreheatHoldDuration = value;
        }

        public double M2BakeOutDuration
        {
            get => Model.M2BakeOutDuration;
            set => Model.M2BakeOutDuration = value;
        }

        /// <summary>
        /// Typed int, unlike the other numeric settings, which are double.
        /// </summary>
        public int MixingOvenPercentage
        {
            get => Model.MixingOvenPercentage;
            set => Model.MixingOvenPercentage = value;
        }

        [AllowZeroRange(30, 100)]
        public double MixingOvenTemperature
        {
            get => Model.MixingOvenTemperature;
            set => Model.MixingOvenTemperature = value;
        }

        public double OvenPreheatDuration
        {
            get => Model.OvenPreheatDuration;
            set => Model.OvenPreheatDuration = value;
        }

        [AllowZeroRange(30, 190)]
        public double OvenTemperature
        {
            get => Model.OvenTemperature;
            set => Model.OvenTemperature = value;
        }

        public double PostInjectDelayDuration
        {
            get => Model.PostInjectDelayDuration;
            set => Model.PostInjectDelayDuration = value;
        }

        public double PreM1GasFlushDuration
        {
            get => Model.PreM1GasFlushDuration;
            set => Model.PreM1GasFlushDuration = value;
        }

        public double PulseEvacAttempts
        {
            get => Model.PulseEvacAttempts;
            set => Model.PulseEvacAttempts = value;
        }

        public double PulseEvacInletCutOff
        {
            get => Model.PulseEvacInletCutOff;
            set => Model.PulseEvacInletCutOff = value;
        }

        public double PulseEvacReservoir
        {
            get => Model.PulseEvacReservoir;
            set => Model.PulseEvacReservoir = value;
        }

        public double PulseEvacReservoirCutOff
        {
            get => Model.PulseEvacReservoirCutOff;
            set => Model.PulseEvacReservoirCutOff = value;
        }

        public double PulseEvacReservoirDiff
        {
            get => Model.PulseEvacReservoirDiff;
            set => Model.PulseEvacReservoirDiff = value;
        }

        public PulseEvacMode PulseEvacType
        {
            get => Model.PulseEvacType;
            set => Model.PulseEvacType = value;
        }

        public double PulseEvacVolumeCutOff
        {
            get => Model.PulseEvacVolumeCutOff;
            set => Model.PulseEvacVolumeCutOff = value;
        }

        /// <summary>
        /// Temperatures for the three RAS units share one 0 to 130 bound for sample, transfer line
        /// and valve.
        /// </summary>
        [AllowZeroRange(0, 130)]
        public double RAS1SampleTemperature
        {
            get => Model.RAS1SampleTemperature;
            set => Model.RAS1SampleTemperature = value;
        }
        [AllowZeroRange(0, 130)]
        public double RAS1TransferLineTemperature
        {
            get => Model.RAS1TransferLineTemperature;
            set => Model.RAS1TransferLineTemperature = value;
        }

        [AllowZeroRange(0, 130)]
        public double RAS1ValveTemperature
        {
            get => Model.RAS1ValveTemperature;
            set => Model.RAS1ValveTemperature = value;
        }

        [AllowZeroRange(0, 130)]
        public double RAS2SampleTemperature
        {
            get => Model.RAS2SampleTemperature;
            set => Model.RAS2SampleTemperature = value;
        }

        [AllowZeroRange(0, 130)]
        public double RAS2TransferLineTemperature
        {
            get => Model.RAS2TransferLineTemperature;
            set => Model.RAS2TransferLineTemperature = value;
        }

        [AllowZeroRange(0, 130)]
        public double RAS2ValveTemperature
        {
            get => Model.RAS2ValveTemperature;
            set => Model.RAS2ValveTemperature = value;
        }

        [AllowZeroRange(0, 130)]
        public double RAS3SampleTemperature
        {
            get => Model.RAS3SampleTemperature;
            set => Model.RAS3SampleTemperature = value;
        }

        [AllowZeroRange(0, 130)]
        public double RAS3TransferLineTemperature
        {
            get => Model.RAS3TransferLineTemperature;
            set => Model.RAS3TransferLineTemperature = value;
        }

        [AllowZeroRange(0, 130)]
        public double RAS3ValveTemperature
        {
            get => Model.RAS3ValveTemperature;
            set => Model.RAS3ValveTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockBakeOutTemperature
        {
            get => Model.RotaryValveBlockBakeOutTemperature;
            set => Model.RotaryValveBlockBakeOutTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockM1M2Temperature
        {
            get => Model.RotaryValveBlockM1M2Temperature;
            set => Model.RotaryValveBlockM1M2Temperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockM1PreheatTemperature
        {
            get => Model.RotaryValveBlockM1PreheatTemperature;
            set => Model.RotaryValveBlockM1PreheatTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockM2PreheatTemperature
        {
            get => Model.RotaryValveBlockM2PreheatTemperature;
            set => Model.RotaryValveBlockM2PreheatTemperature = value;
        }

        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockTemperature
        {
            get => Model.RotaryValveBlockTemperature;
            set => Model.RotaryValveBlockTemperature = value;
        }

        public double SamplePreflushDuration
        {
            get => Model.SamplePreflushDuration;
            set => Model.SamplePreflushDuration = value;
        }

        /// <summary>
        /// Same 0 to 130 bound as the RAS temperatures, while the GC transfer lines below allow up
        /// to 140.
        /// </summary>
        [AllowZeroRange(0, 130)]
        public double SampleTransferLineTemperature
        {
            get => Model.SampleTransferLineTemperature;
            set => Model.SampleTransferLineTemperature = value;
        }

        public double SampleTrappingFlowRate
        {
            get => Model.SampleTrappingFlowRate;
            set => Model.SampleTrappingFlowRate = value;
        }

        public double SmallSampleFlushVolume
        {
            get => Model.SmallSampleFlushVolume;
            set => Model.SmallSampleFlushVolume = value;
        }

        public double StageThreeBakeOutDuration
        {
            get => Model.StageThreeBakeOutDuration;
            set => Model.StageThreeBakeOutDuration = value;
        }

        public double StageTwoBakeOutDuration
        {
            get => Model.StageTwoBakeOutDuration;
            set => Model.StageTwoBakeOutDuration = value;
        }

        [System.ComponentModel.DataAnnotations.Range(0, 10)]
        public double StageTwoBakeOutTemperature
        {
            get => Model.StageTwoBakeOutTemperature;
            set => Model.StageTwoBakeOutTemperature = value;
        }

        /// <summary>
        /// Plain auto-properties held on the view model rather than in Model, so assigning them
        /// raises no PropertyChanged from this class and never sets RequireSave.
        /// </summary>
        public double TCAux1 { get; set; }
        public bool TCAux1IsEnabled { get; set; }
        public double TCAux2 { get; set; }
        public bool TCAux2IsEnabled { get; set; }

        [AllowZeroRange(0, 140)]
        public double TransferLineTemperature
        {
            get => Model.TransferLineTemperature;
            set => Model.TransferLineTemperature = value;
        }

        [AllowZeroRange(0, 140)]
        public double TransferLineTo7200Temperature
        {
            get => Model.TransferLineTo7200Temperature;
            set => Model.TransferLineTo7200Temperature = value;
        }

        /// <summary>
        /// Trap 1 temperatures are bounded at 30 to 200, while trap 2 temperatures below go up to
        /// 210.
        /// </summary>
        [AllowZeroRange(30, 200)]
        public double Trap1BakeOutTemperature
        {
            get => Model.Trap1BakeOutTemperature;
            set => Model.Trap1BakeOutTemperature = value;
        }

        [AllowZeroRange(30, 200)]
        public double Trap1DesorbTemperature
        {
            get => Model.Trap1DesorbTemperature;
            set => Model.Trap1DesorbTemperature = value;
        }

        [AllowZeroRange(30, 200)]
        public double Trap1PreheatTemperature
        {
            get => Model.Trap1PreheatTemperature;
            set => Model.Trap1PreheatTemperature = value;
        }

        [AllowZeroRange(30, 200)]
        public double Trap1TrappingTemperature
        {
            get => Model.Trap1TrappingTemperature;
            set => Model.Trap1TrappingTemperature = value;
        }

        [AllowZeroRange(30, 210)]
        public double Trap2BakeOutTemperature
        {
            get => Model.Trap2BakeOutTemperature;
            set => Model.Trap2BakeOutTemperature = value;
        }

        [AllowZeroRange(30, 210)]
        public double Trap2DesorbTemperature
        {
            get => Model.Trap2DesorbTemperature;
            set => Model.Trap2DesorbTemperature = value;
        }

        [AllowZeroRange(30, 210)]
        public double Trap2M1M2Temperature
        {
            get => Model.Trap2M1M2Temperature;
            set => Model.Trap2M1M2Temperature = value;
        }

        [System.ComponentModel.DataAnnotations.Range(30d, 210d)]
        public double Trap2M2M3Duration
        {
            get => Model.Trap2M2M3Duration;
            set => Model.Trap2M2M3Duration = value;
        }

        public double Trap2PreheatDuration
        {
            get => Model.Trap2PreheatDuration;
            set => Model.Trap2PreheatDuration = value;
        }

        [AllowZeroRange(30, 210)]
        public double Trap2PreheatTemperature
        {
            get => Model.Trap2PreheatTemperature;
            set => Model.Trap2PreheatTemperature = value;
        }

        [AllowZeroRange(30, 210)]
        public double Trap2TrappingTemperature
        {
            get => Model.Trap2TrappingTemperature;
            set => Model.Trap2TrappingTemperature = value;
        }

        #endregion

        /// <summary>
        /// Replacing the model first unhooks Model_PropertyChanged from the old instance, so a
        /// discarded model can no longer forward changes or set RequireSave here. The new instance
        /// is then hooked; null is allowed on either side.
        /// </summary>
        protected override C2MethodModel Model
        {
            get => _Model;
            set
            {
                if (_Model != null) _Model.PropertyChanged -= Model_PropertyChanged;
                _Model = value;
                if (_Model != null) _Model.PropertyChanged += Model_PropertyChanged;
            }
        }

        /// <summary>
        /// Run-time setup: sets the CTSC2 extension and export format, uses the methods folder as
        /// the default location, and calls the base PreventInvalidValuesOnFileLoad before any model
        /// exists.
        /// </summary>
        private void Initialize()
        {
            DefaultExtension = "CTSC2";
            DefaultSelectedExportFormat = "CTSC2";
            DefaultFolder = Paths.Current.Methods;

            PreventInvalidValuesOnFileLoad();

            // Assigning through Model hooks Model_PropertyChanged. Unlike InitializeForDesignTime,
            // the new model is not given defaults here.
            Model = new C2MethodModel();

            // Subscribing comes last, so nothing done above triggers validation or the file-loaded
            // handler.
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            // The view model's own PropertyChanged drives validation, including the names
            // re-raised from the model.
            PropertyChanged += MethodViewModel_PropertyChanged;
            FileLoaded += CtsMethodViewModel_FileLoaded;
            if (_Configuration!=null)_Configuration.PropertyChanged += _Configuration_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            // Mirrors SubscribeToEvents so each handler added there is removed.
            PropertyChanged -= MethodViewModel_PropertyChanged;
            FileLoaded -= CtsMethodViewModel_FileLoaded;
            if (_Configuration != null)_Configuration.PropertyChanged -= _Configuration_PropertyChanged;
        }

        /// <summary>
        /// Returns the copy made by C2MethodModel.ShallowClone. The copy is not assigned to Model,
        /// so its changes are neither forwarded nor marked unsaved here.
        /// </summary>
        public C2MethodModel ShallowCloneOfUnderLyingModel() => Model.ShallowClone();

        /// <summary>
        /// Creates a model if none exists, which also hooks its handler through the Model setter.
        /// It then has the model fill in its defaults, and any change the model reports for them is
        /// forwarded like an edit.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null) Model = new C2MethodModel();

            Model.SetDefaultValues();
        }

        private void _Configuration_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            // nameof yields just "OvenType", so only that name triggers a refresh; every other
            // configuration change is ignored.
            if (e.PropertyName == nameof(_Configuration.OvenType)) UpdateIsMixingOvenVisible();
        }

        /// <summary>
        /// Runs after each file load. A file with a flush volume but neither sample flush volume
        /// set gets fixed values and is saved back at once: FlushVolume 50 with both at 0 becomes
        /// SmallSampleFlushVolume 100 and LargeSampleFlushVolume 30. A FlushVolume of 0, or either
        /// sample volume already non-zero, leaves both untouched.
        /// </summary>
        private void CtsMethodViewModel_FileLoaded(object sender, string fileName)
        {
            if (FlushVolume > 0 && LargeSampleFlushVolume == 0 && SmallSampleFlushVolume == 0)
            {
                SmallSampleFlushVolume = 100;
                LargeSampleFlushVolume = 30;
                // Saves to the base class FileName, not to the fileName argument passed with the
                // event.
                SaveToPath(FileName);
            }

            // Cleared on every load, whatever the file held; whether this marks the method unsaved
            // depends on IsFileLoading when the model reports the change.
            IsWaitJunctionBlockEnabled = false;
        }

        /// <summary>
        /// Designer setup uses the same file defaults as Initialize, but fills the model with
        /// defaults and subscribes to no events, so edits in a designer are neither validated nor
        /// marked unsaved.
        /// </summary>
        private void InitializeForDesignTime()
        {
            DefaultExtension = "CTSC2";
            DefaultSelectedExportFormat = "CTSC2";
            DefaultFolder = Paths.Current.Methods;
            Model = new C2MethodModel();

            Model.SetDefaultValues();
        }

        /// <summary>
        /// Validates whichever property just changed. Exceptions from ValidateProperty are caught
        /// and written to Trace, so a validation failure never escapes to the code or binding that
        /// assigned the property.
        /// </summary>
        private void MethodViewModel_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            try
            {
                ValidateProperty(e.PropertyName);
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                Trace.WriteLine(exception.StackTrace);
            }
        }

        /// <summary>
        /// Forwards a model change under the same name, which works because the pass-through
        /// properties share the model's property names. It then marks the method as changed by
        /// setting RequireSave and clearing the saved-time text. While IsFileLoading is true only
        /// the forwarding happens, so loading a file does not flag it as modified.
        /// </summary>
        private void Model_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);

            if (IsFileLoading) return;

            RequireSave = true;
            FileSavedAt = string.Empty;
        }

        /// <summary>
        /// The mixing oven settings are shown only for the T7650 oven type. This runs when
        /// OvenType changes and when the view model is created with a configuration.
        /// </summary>
        private void UpdateIsMixingOvenVisible()
        {
            // This assumes _Configuration is set. It is reached only from the configuration
            // handler and the constructor that creates _Configuration.
            if (this._Configuration.OvenType == OvenTypes.Mixing) 
                this.IsMixingOvenVisible = true;
            else
                this.IsMixingOvenVisible = false;
        }

        /// <summary>
        /// Follows the usual dispose pattern: the body runs at most once, and managed cleanup
        /// happens only when disposing is true. The base Dispose is called on every call, including
        /// repeats.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Removes the handlers so this view model no longer validates on its own
                    // changes, handles file loads or reacts to oven type changes.
                    this.UnsubscribeFromEvents();
                    // Null when constructed without a configuration, hence the null-conditional
                    // call.
                    this._Configuration?.Dispose();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }

}

/*
 * Exposes a CTD method model as a bindable view model whose settable properties read and write
 * straight through to the wrapped CtdMethodModel and keep no values of their own. When the model
 * raises PropertyChanged, Model_PropertyChanged re-raises the same name on this object and, unless
 * a file is loading, sets RequireSave and clears FileSavedAt. Each PropertyChanged raised by this
 * view model is also passed to ValidateProperty. A ConfigurationSub, present only when built
 * through the internal constructor, drives IsMixingOvenVisible from its OvenType. Dispose detaches
 * the view model's own and the configuration handlers and disposes the configuration.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.ComponentModel;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Method.Models.Ctd;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Methods.Interfaces;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Methods.Models.Ctd;
using Brivabex.Infrastructure.Events;
using Prism.Events;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.Enums;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.
namespace Brivabex.Modules.Methods.ViewModels.Ctd
{
    public class CtdMethodViewModel : IOViewModelBase<CtdMethodModel>,
        IFileViewModel<CtdMethodModel>,
        ICtdMethodModel,
        IRotaryAutoSamplerSetpoints,
        IRotaryAutoSamplerMethodSetpoints,
        IE7650Setpoints
    {
        #region Fields
        /// <summary>
        /// Stays null when the public constructor is used, so every use below is guarded by a null
        /// check, including the calls into UpdateIsMixingOvenVisible, which reads it without one.
        /// </summary>
        readonly ConfigurationSub _Configuration;
        /// <summary>
        /// Backing value for IsMixingOvenVisible; only UpdateIsMixingOvenVisible writes it, so it
        /// stays false when no configuration is present.
        /// </summary>
        bool _IsMixingOvenVisible;

        /// <summary>
        /// Written only through the Model property setter, which moves the PropertyChanged
        /// subscription to whichever model is current.
        /// </summary>
        CtdMethodModel _Model;

        /// <summary>
        /// Makes the disposal work in Dispose run at most once, even if Dispose is called
        /// repeatedly.
        /// </summary>
        bool _Disposed;
        #endregion

        #region Constructors
        /// <summary>
        /// In the designer this takes the design-time path, which fills in default values and
        /// subscribes to nothing. At run time it calls Initialize with _Configuration left null, so
        /// the mixing-oven flag keeps its false default and configuration changes are not followed.
        /// </summary>
        public CtdMethodViewModel()
        {
            if (IsDesignTime)
                InitializeForDesignTime();
            else
                Initialize();
        }
        /// <summary>
        /// In design mode this returns before any setup, so no model or configuration is created on
        /// that path.
        /// </summary>
        internal CtdMethodViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration)
        {
            if (IsDesignTime)
                return;

            // The configuration must be created before Initialize, because SubscribeToEvents
            // inside it checks _Configuration to set the first IsMixingOvenVisible value and to
            // attach the OvenType listener.
            _Configuration = new ConfigurationSub(eventAggregator, configuration);
            Initialize();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Like the other pass-through properties, this setter writes only the model. Change
        /// notification and the save flag come back through Model_PropertyChanged rather than from
        /// the setter itself.
        /// </summary>
        public double Atmopshere
        {
            get => Model.Atmopshere;
            set => Model.Atmopshere = value;
        }
        public double BakeOutDuration
        {
            get => Model.BakeOutDuration;
            set => Model.BakeOutDuration = value;
        }

        /// <summary>
        /// The three BulkHead1 temperatures carry AllowZeroRange bounds of 30 to 150. The BulkHead2
        /// temperatures that follow use 30 to 200.
        /// </summary>
        [AllowZeroRange(30, 150)]
        public double BulkHead1BakeOutTemperature
        {
            get => Model.BulkHead1BakeOutTemperature;
            set => Model.BulkHead1BakeOutTemperature = value;
        }
        [AllowZeroRange(30, 150)]
        public double BulkHead1DesorbTemperature
        {
            get => Model.BulkHead1DesorbTemperature;
            set => Model.BulkHead1DesorbTemperature = value;
        }
        [AllowZeroRange(30, 150)]
        public double BulkHead1TrappingTemperature
        {
            get => Model.BulkHead1TrappingTemperature;
            set => Model.BulkHead1TrappingTemperature = value;
        }
        [AllowZeroRange(30, 200)]
        public double BulkHead2BakeOutTemperature
        {
            get => Model.BulkHead2BakeOutTemperature;
            set => Model.BulkHead2BakeOutTemperature = value;
        }
        [AllowZeroRange(30, 200)]
        public double BulkHead2DesorbTemperature
        {
            get => Model.BulkHead2DesorbTemperature;
            set => Model.BulkHead2DesorbTemperature = value;
        }
        [AllowZeroRange(30, 200)]
        public double BulkHead2TrappingTemperature
        {
            get => Model.BulkHead2TrappingTemperature;
            set => Model.BulkHead2TrappingTemperature = value;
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
        public double FocuserBakeOutDelayDuration
        {
            get => Model.FocuserBakeOutDelayDuration;
            set => Model.FocuserBakeOutDelayDuration = value;
        }
        public double FocuserBakeOutDuration
        {
            get => Model.FocuserBakeOutDuration;
            set => Model.FocuserBakeOutDuration = value;
        }
        /// <summary>
        /// An enum-typed pass-through, so the view binds to the model's GCReadyWaitOption value
        /// directly.
        /// </summary>
        public GCReadyWaitOption GCReadyWaitOption
        {
            get => Model.GCReadyWaitOption;
            set => Model.GCReadyWaitOption = value;
        }


        /// <summary>
        /// Uses a lower bound of 0 rather than the 30 used by most block temperatures.
        /// TransferLineTemperature and TransferLineTo7200Temperature use the same 0 to 140 bounds.
        /// </summary>
        [AllowZeroRange(0, 140)]
        public double GCTransferLineTemperature
        {
            get => Model.GCTransferLineTemperature;
            set => Model.GCTransferLineTemperature = value;
        }
        /// <summary>
        /// Gripper, junction block and loop valve block temperatures share AllowZeroRange bounds of
        /// 30 to 165.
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
        public bool IsFocuserBakeOutEnabled
        {
            get => Model.IsFocuserBakeOutEnabled;
            set => Model.IsFocuserBakeOutEnabled = value;
        }
        public bool IsFocuserBakeOutOverride
        {
            get => Model.IsFocuserBakeOutOverride;
            set => Model.IsFocuserBakeOutOverride = value;
        }

        /// <summary>
        /// This is the only property here not stored in the model. Changing it raises
        /// PropertyChanged through SetProperty but never marks the method as needing a save,
        /// because Model_PropertyChanged is not involved.
        /// </summary>
        public bool IsMixingOvenVisible
        {
            get => _IsMixingOvenVisible;
            private set => SetProperty( ref _IsMixingOvenVisible, value );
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
        public bool IsSampleHeated
        {
            get => Model.IsSampleHeated;
            set => Model.IsSampleHeated = value;
        }
        public bool IsStep19Enabled
        {
            get => Model.IsStep19Enabled;
            set => Model.IsStep19Enabled = value;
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
        [AllowZeroRange(30, 165)]
        public double LoopValveBlockTemperature
        {
            get => Model.LoopValveBlockTemperature;
            set => Model.LoopValveBlockTemperature = value;
        }
        public double M1M2TrappingFlowRate
        {
            get => Model.M1M2TrappingFlowRate;
            set => Model.M1M2TrappingFlowRate = value;
        }
        public double M1M2Volume
        {
            get => Model.M1M2Volume;
            set => Model.M1M2Volume = value;
        }

        /// <summary>
        /// An int rather than a double like the other mixing-oven and setpoint values, so bound
        /// input is truncated to whole percentages by the binding's conversion.
        /// </summary>
        public int MixingOvenPercentage
        {
            get => Model.MixingOvenPercentage;
            set => Model.MixingOvenPercentage = value;
        }

        /// <summary>
        /// Mixing oven temperature is bounded 30 to 100, lower than the 30 to 190 given to
        /// OvenTemperature below.
        /// </summary>
        [AllowZeroRange(30, 100)]
        public double MixingOvenTemperature
        {
            get => Model.MixingOvenTemperature;
            set => Model.MixingOvenTemperature = value;
        }
        public double MoreM2M3Duration
        {
            get => Model.MoreM2M3Duration;
            set => Model.MoreM2M3Duration = value;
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
        /// <summary>
        /// Uses the PulseEvacMode enum while the other pulse-evacuation settings are doubles.
        /// </summary>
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
        /// All nine RAS1 to RAS3 sample, transfer line and valve temperatures share AllowZeroRange
        /// bounds of 0 to 130.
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
        /// <summary>
        /// Both rotary valve block temperatures, bake-out and normal, carry bounds of 30 to 170.
        /// </summary>
        [AllowZeroRange(30, 170)]
        public double RotaryValveBlockBakeOutTemperature
        {
            get => Model.RotaryValveBlockBakeOutTemperature;
            set => Model.RotaryValveBlockBakeOutTemperature = value;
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
        /// <summary>
        /// TCAux1 and TCAux2 carry no range attribute, unlike the other temperatures. Each has a
        /// separate IsEnabled flag in the model.
        /// </summary>
        public double TCAux1
        {
            get => Model.TCAux1;
            set => Model.TCAux1 = value;
        }
        public bool TCAux1IsEnabled
        {
            get => Model.TCAux1IsEnabled;
            set => Model.TCAux1IsEnabled = value;
        }
        public double TCAux2
        {
            get => Model.TCAux2;
            set => Model.TCAux2 = value;
        }
        public bool TCAux2IsEnabled
        {
            get => Model.TCAux2IsEnabled;
            set => Model.TCAux2IsEnabled = value;
        }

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
        /// The Trap1 and Trap2 temperatures carry bounds of -180 to 230, the only ranges here that
        /// reach below zero besides Trap3's.
        /// </summary>
        [AllowZeroRange(-180, 230)]
        public double Trap1BakeOutTemperature
        {
            get => Model.Trap1BakeOutTemperature;
            set => Model.Trap1BakeOutTemperature = value;
        }
        [AllowZeroRange(-180, 230)]
        public double Trap1DesorbTemperature
        {
            get => Model.Trap1DesorbTemperature;
            set => Model.Trap1DesorbTemperature = value;
        }
        [AllowZeroRange(-180, 230)]
        public double Trap1PreheatTemperature
        {
            get => Model.Trap1PreheatTemperature;
            set => Model.Trap1PreheatTemperature = value;
        }
        [AllowZeroRange(-180, 230)]
        public double Trap1TrappingTemperature
        {
            get => Model.Trap1TrappingTemperature;
            set => Model.Trap1TrappingTemperature = value;
        }

        [AllowZeroRange(-180, 230)]
        public double Trap2BakeOutTemperature
        {
            get => Model.Trap2BakeOutTemperature;
            set => Model.Trap2BakeOutTemperature = value;
        }
        /// <summary>
        /// A duration among the Trap2 temperatures, so it has no range attribute.
        /// </summary>
        public double Trap2DesorbDuration
        {
            get => Model.Trap2DesorbDuration;
            set => Model.Trap2DesorbDuration = value;
        }
        [AllowZeroRange(-180, 230)]
        public double Trap2DesorbTemperature
        {
            get => Model.Trap2DesorbTemperature;
            set => Model.Trap2DesorbTemperature = value;
        }
        [AllowZeroRange(-180, 230)]
        public double Trap2M1M2Temperature
        {
            get => Model.Trap2M1M2Temperature;
            set => Model.Trap2M1M2Temperature = value;
        }
        [AllowZeroRange(-180, 230)]
        public double Trap2PreheatTemperature
        {
            get => Model.Trap2PreheatTemperature;
            set => Model.Trap2PreheatTemperature = value;
        }
        [AllowZeroRange(-180, 230)]
        public double Trap2TrappingTemperature
        {
            get => Model.Trap2TrappingTemperature;
            set => Model.Trap2TrappingTemperature = value;
        }

        /// <summary>
        /// Trap3 temperatures allow a lower minimum of -190, against -180 for Trap1 and Trap2.
        /// </summary>
        [AllowZeroRange(-190, 230)]
        public double Trap3FocusingTemperature
        {
            get => Model.Trap3FocusingTemperature;
            set => Model.Trap3FocusingTemperature = value;
        }
        [AllowZeroRange(-190, 230)]
        public double Trap3InjectionTemperature
        {
            get => Model.Trap3InjectionTemperature;
            set => Model.Trap3InjectionTemperature = value;
        }

        public double Trap3StabilizationDuration
        {
            get => Model.Trap3StabilizationDuration;
            set => Model.Trap3StabilizationDuration = value;
        }
        public double Trap3Step13BakeOutDuration
        {
            get => Model.Trap3Step13BakeOutDuration;
            set => Model.Trap3Step13BakeOutDuration = value;
        }
        public double Trap3Step3BakeOutDuration
        {
            get => Model.Trap3Step3BakeOutDuration;
            set => Model.Trap3Step3BakeOutDuration = value;
        }

        [AllowZeroRange(-190, 230)]
        public double Trap3TrappingTemperature
        {
            get => Model.Trap3TrappingTemperature;
            set => Model.Trap3TrappingTemperature = value;
        }

        /// <summary>
        /// Overrides the base model slot so every model swap is tracked. The old model's handler is
        /// removed before the reference changes, so edits to a replaced model no longer mark this
        /// view model dirty. Null is accepted and simply leaves no subscription.
        /// </summary>
        protected override CtdMethodModel Model
        {
            get => _Model;
            set
            {
                if (_Model != null)
                    _Model.PropertyChanged -= Model_PropertyChanged;

                _Model = value;

                if (_Model != null)
                    _Model.PropertyChanged += Model_PropertyChanged;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The file defaults are set first and PreventInvalidValuesOnFileLoad is called before any
        /// model exists. Assigning Model then attaches Model_PropertyChanged, and only after that
        /// are the view model's own and configuration events subscribed.
        /// </summary>
        void Initialize()
        {
            DefaultExtension = "CTD3";
            DefaultSelectedExportFormat = "CTD3";
            DefaultFolder = Paths.Current.Methods;
            PreventInvalidValuesOnFileLoad();

            Model = new CtdMethodModel();
            SubscribeToEvents();
        }
        /// <summary>
        /// Calls SetDefaultValues so the designer shows populated values. No events are subscribed,
        /// so edits at design time neither validate nor set RequireSave.
        /// </summary>
        void InitializeForDesignTime()
        {
            DefaultExtension = "CTD3";
            DefaultSelectedExportFormat = "CTD3";
            DefaultFolder = Paths.Current.Methods;

            Model = new CtdMethodModel();
            Model.SetDefaultValues();
        }
        /// <summary>
        /// The first IsMixingOvenVisible value is computed here, before the listener is attached,
        /// so the flag is correct even if OvenType never changes afterwards. Subscribing to this
        /// object's own PropertyChanged routes every change announced by this view model, including
        /// those forwarded from the model, into validation.
        /// </summary>
        void SubscribeToEvents()
        {
            if (_Configuration != null)
                UpdateIsMixingOvenVisible();
            PropertyChanged += MethodViewModel_PropertyChanged;
            if (_Configuration != null)
                _Configuration.PropertyChanged += _Configuration_PropertyChanged;
        }
        /// <summary>
        /// Reverses the two subscriptions made in SubscribeToEvents, using the same null guard on
        /// _Configuration.
        /// </summary>
        void UnsubscribeFromEvents()
        {
            PropertyChanged -= MethodViewModel_PropertyChanged;
            if (_Configuration != null)
                _Configuration.PropertyChanged -= _Configuration_PropertyChanged;
        }
        /// <summary>
        /// Returns whatever the current model's ShallowClone produces; Model is set by both
        /// Initialize paths, so it is non-null after normal construction.
        /// </summary>
        public CtdMethodModel ShallowCloneOfUnderLyingModel()
        {
            return Model.ShallowClone();
        }
        /// <summary>
        /// Goes through the Model property when creating a new model, so the PropertyChanged
        /// subscription is attached before SetDefaultValues runs. Any change notifications the
        /// defaults raise then pass through Model_PropertyChanged, and they set RequireSave unless
        /// IsFileLoading is true.
        /// </summary>
        protected override void SetModelDefaultValues()
        { 
            if (Model == null)
                Model = new CtdMethodModel();
            Model.SetDefaultValues(); 
        }

        /// <summary>
        /// Only an OvenType change affects this view model. All other configuration properties are
        /// ignored.
        /// </summary>
        void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ConfigurationSub.OvenType))
                UpdateIsMixingOvenVisible();
        }
        /// <summary>
        /// Validation errors are written to the trace instead of being rethrown, so an exception in
        /// ValidateProperty does not propagate out of the setter that raised the event.
        /// </summary>
        void MethodViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                ValidateProperty(e.PropertyName);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// The property name is forwarded before the loading check, so bindings refresh even while
        /// a file is loading. For example, when a user sets OvenTemperature to 150, the model
        /// raises OvenTemperature, this raises OvenTemperature on the view model, RequireSave
        /// becomes true and FileSavedAt becomes empty. The same change during a load only refreshes
        /// the binding.
        /// </summary>
        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            if (IsFileLoading)
                return;
            RequireSave = true;
            FileSavedAt = string.Empty;
        }
        /// <summary>
        /// Must only be called when _Configuration is non-null. The flag is true for
        /// OvenTypes.Mixing and false for every other oven type.
        /// </summary>
        void UpdateIsMixingOvenVisible()
        {
            if (_Configuration.OvenType == OvenTypes.Mixing)
                IsMixingOvenVisible = true;
            else IsMixingOvenVisible = false;
        }

        /// <summary>
        /// Managed cleanup runs only when disposing is true and only on the first call.
        /// base.Dispose is still called every time, including repeated calls and finalizer-style
        /// calls with disposing false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Detaching the configuration handler before disposing _Configuration means no
                    // OvenType notification can reach UpdateIsMixingOvenVisible once the
                    // configuration has been disposed.
                    UnsubscribeFromEvents();
                    _Configuration?.Dispose();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
#pragma warning restore CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

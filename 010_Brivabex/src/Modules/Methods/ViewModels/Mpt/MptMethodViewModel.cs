/*
 * Exposes the settings of an MPT method model to a bound UI, with most properties reading and
 * writing the same-named member of the wrapped MptMethodModel. Changes reported by the model are
 * re-raised under the same name on this view model. That name is then validated through
 * ValidateProperty and, unless a file is loading, the method is marked as needing a save. When
 * built with an event aggregator and a configuration, a ConfigurationSub is kept, and its OvenType
 * drives IsMixingOvenVisible. Dispose detaches these handlers and disposes that ConfigurationSub.
 */
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Method.Models.Mpt;
using Brivabex.Modules.Methods.Interfaces;
using Brivabex.Modules.Methods.Models.Mpt;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Diagnostics;
namespace Brivabex.Modules.Methods.ViewModels.Mpt
{
	public class MptMethodViewModel : Belrador.MVVM.ViewModels.Base.IOViewModelBase<MptMethodModel>,
		IMptMethodModel
	{
		/// <summary>
		/// Set only by the internal constructor, so it is null when the parameterless constructor
		/// is used; every access below checks for null first.
		/// </summary>
		private readonly ConfigurationSub _Configuration;
		/// <summary>
		/// Backing field for IsMixingOvenVisible; it is written only through
		/// UpdateIsMixingOvenVisible.
		/// </summary>
		private bool _IsMixingOvenVisible;
		/// <summary>
		/// Backing field for the Model override; assign it only through the Model setter so the
		/// PropertyChanged handler moves with the instance.
		/// </summary>
		private MptMethodModel _Model;
		/// <summary>
		/// Set once Dispose(bool) has run its cleanup, so a second call skips unsubscribing and
		/// disposing again.
		/// </summary>
		private bool _Disposed;
		public MptMethodViewModel() : base()
		{
			// Without a configuration, Initialize never calls UpdateIsMixingOvenVisible, so
			// IsMixingOvenVisible keeps its default of false for objects built here.
			if (IsDesignTime)
				InitializeForDesignTime();
			else
				Initialize();
		} //end: ctor()
		internal MptMethodViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration) : base()
		{
			// At design time this returns before creating the ConfigurationSub or calling
			// Initialize, so Model is not assigned on this path.
			if (IsDesignTime)
				return;
			// The ConfigurationSub must exist before Initialize runs, because Initialize
			// subscribes to it and reads its OvenType.
			_Configuration = new ConfigurationSub(eventAggregator, configuration);
			Initialize();
		} //end: ctor()
	//===================================================
		public double Atmopshere
		{
			// Properties like this one store nothing of their own: the getter and setter go
			// straight to Model, so Model must be assigned before any of them is read or written.
			get => Model.Atmopshere;
			set => Model.Atmopshere = value;
		}
		public double BakeOutDuration
		{
			get => Model.BakeOutDuration;
			set => Model.BakeOutDuration = value;
		}
		/// <summary>
		/// The setter passes the value to Model unchanged, so the bounds in this attribute are not
		/// applied here. Validation happens afterwards, in MethodViewModel_PropertyChanged, and
		/// only if the model raises PropertyChanged for the change.
		/// </summary>
		[AllowZeroRange( 30, 150 )]
		public double BulkHead1BakeOutTemperature
		{
			get => Model.BulkHead1BakeOutTemperature;
			set => Model.BulkHead1BakeOutTemperature = value;
		}
		[AllowZeroRange( 30, 150 )]
		public double BulkHead1DesorbTemperature
		{
			get => Model.BulkHead1DesorbTemperature;
			set => Model.BulkHead1DesorbTemperature = value;
		}
		[AllowZeroRange( 30, 150 )]
		public double BulkHead1TrappingTemperature
		{
			get => Model.BulkHead1TrappingTemperature;
			set => Model.BulkHead1TrappingTemperature = value;
		}
		[AllowZeroRange( 30, 200 )]
		public double BulkHead2BakeOutTemperature
		{
			get => Model.BulkHead2BakeOutTemperature;
			set => Model.BulkHead2BakeOutTemperature = value;
		}
		[AllowZeroRange( 30, 200 )]
		public double BulkHead2DesorbTemperature
		{
			get => Model.BulkHead2DesorbTemperature;
			set => Model.BulkHead2DesorbTemperature = value;
		}
		[AllowZeroRange( 30, 200 )]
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
		public GCReadyWaitOption GCReadyWaitOption
		{
			get => Model.GCReadyWaitOption;
			set => Model.GCReadyWaitOption = value;
		}
		[AllowZeroRange( 0, 140 )]
		public double GCTransferLineTemperature
		{
			get => Model.GCTransferLineTemperature;
			set => Model.GCTransferLineTemperature = value;
		}
		[AllowZeroRange( 30, 165 )]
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
		public bool IsMixingOvenVisible
		{
			get => _IsMixingOvenVisible;
			// The setter is private so that only the configuration's OvenType, via
			// UpdateIsMixingOvenVisible, decides this value; the UI cannot change it.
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
		[AllowZeroRange( 30, 165 )]
		public double JunctionBlockTemperature
		{
			get => Model.JunctionBlockTemperature;
			set => Model.JunctionBlockTemperature = value;
		}
		[AllowZeroRange( 30, 165 )]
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
		public int MixingOvenPercentage
		{
			get => Model.MixingOvenPercentage;
			set => Model.MixingOvenPercentage = value;
		}
		[AllowZeroRange( 30, 100 )]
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
		[AllowZeroRange( 30, 190 )]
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
		/// The RAS1 to RAS3 temperature properties all carry the same bounds (0 to 130), so the
		/// three sets of sample, transfer line and valve settings are treated alike.
		/// </summary>
		[AllowZeroRange( 0, 130 )]
		public double RAS1SampleTemperature
		{
			get => Model.RAS1SampleTemperature;
			set => Model.RAS1SampleTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS1TransferLineTemperature
		{
			get => Model.RAS1TransferLineTemperature;
			set => Model.RAS1TransferLineTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS1ValveTemperature
		{
			get => Model.RAS1ValveTemperature;
			set => Model.RAS1ValveTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS2SampleTemperature
		{
			get => Model.RAS2SampleTemperature;
			set => Model.RAS2SampleTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS2TransferLineTemperature
		{
			get => Model.RAS2TransferLineTemperature;
			set => Model.RAS2TransferLineTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS2ValveTemperature
		{
			get => Model.RAS2ValveTemperature;
			set => Model.RAS2ValveTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS3SampleTemperature
		{
			get => Model.RAS3SampleTemperature;
			set => Model.RAS3SampleTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS3TransferLineTemperature
		{
			get => Model.RAS3TransferLineTemperature;
			set => Model.RAS3TransferLineTemperature = value;
		}
		[AllowZeroRange( 0, 130 )]
		public double RAS3ValveTemperature
		{
			get => Model.RAS3ValveTemperature;
			set => Model.RAS3ValveTemperature = value;
		}
		[AllowZeroRange( 30, 170 )]
		public double RotaryValveBlockBakeOutTemperature
		{
			get => Model.RotaryValveBlockBakeOutTemperature;
			set => Model.RotaryValveBlockBakeOutTemperature = value;
		}
		[AllowZeroRange( 30, 170 )]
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
		[AllowZeroRange( 0, 130 )]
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
		[AllowZeroRange( 0, 140 )]
		public double TransferLineTemperature
		{
			get => Model.TransferLineTemperature;
			set => Model.TransferLineTemperature = value;
		}
		[AllowZeroRange( 0, 140 )]
		public double TransferLineTo7200Temperature
		{
			get => Model.TransferLineTo7200Temperature;
			set => Model.TransferLineTo7200Temperature = value;
		}
		/// <summary>
		/// The trap temperatures are the only properties here whose attribute bounds go below zero:
		/// -180 for Trap1 and Trap2, and -190 for Trap3.
		/// </summary>
		[AllowZeroRange( -180, 230 )]
		public double Trap1BakeOutTemperature
		{
			get => Model.Trap1BakeOutTemperature;
			set => Model.Trap1BakeOutTemperature = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap1DesorbTemperature
		{
			get => Model.Trap1DesorbTemperature;
			set => Model.Trap1DesorbTemperature = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap1PreheatTemperature
		{
			get => Model.Trap1PreheatTemperature;
			set => Model.Trap1PreheatTemperature = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap1TrappingTemperature
		{
			get => Model.Trap1TrappingTemperature;
			set => Model.Trap1TrappingTemperature = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap2BakeOutTemperature
		{
			get => Model.Trap2BakeOutTemperature;
			set => Model.Trap2BakeOutTemperature = value;
		}
		public double Trap2DesorbDuration
		{
			get => Model.Trap2DesorbDuration;
			set => Model.Trap2DesorbDuration = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap2DesorbTemperature
		{
			get => Model.Trap2DesorbTemperature;
			set => Model.Trap2DesorbTemperature = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap2M1M2Temperature
		{
			get => Model.Trap2M1M2Temperature;
			set => Model.Trap2M1M2Temperature = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap2PreheatTemperature
		{
			get => Model.Trap2PreheatTemperature;
			set => Model.Trap2PreheatTemperature = value;
		}
		[AllowZeroRange( -180, 230 )]
		public double Trap2TrappingTemperature
		{
			get => Model.Trap2TrappingTemperature;
			set => Model.Trap2TrappingTemperature = value;
		}
		[AllowZeroRange( -190, 230 )]
		public double Trap3FocusingTemperature
		{
			get => Model.Trap3FocusingTemperature;
			set => Model.Trap3FocusingTemperature = value;
		}
		[AllowZeroRange( -190, 230 )]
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
		[AllowZeroRange( -190, 230 )]
		public double Trap3TrappingTemperature
		{
			get => Model.Trap3TrappingTemperature;
			set => Model.Trap3TrappingTemperature = value;
		}
		protected override MptMethodModel Model
		{
			get { return _Model; }
			set
			{
				// The handler is detached from the old instance before the swap, so edits to a
				// replaced model no longer reach this view model. Because the setter removes and
				// then re-adds the handler, assigning the same instance again leaves exactly one
				// subscription. A null value is accepted and simply leaves no handler attached.
				if( null != _Model ) _Model.PropertyChanged -= Model_PropertyChanged;
				_Model = value;
				if( null != _Model ) _Model.PropertyChanged += Model_PropertyChanged;
			}
		} //end: Model
		protected override void SetModelDefaultValues()
		{
			// The model is created only when missing, so an existing instance and its subscription
			// are kept. SetDefaultValues then runs on that instance; if it raises change
			// notifications, they flow through Model_PropertyChanged like any other edit.
			if( null == Model ) Model = new MptMethodModel();
			Model.SetDefaultValues();
		} //end: SetModelDefaultValues()
		public MptMethodModel ShallowCloneOfUnderLyingModel()
		{
			// The result is whatever Model.ShallowClone returns. This requires Model to be
			// assigned.
			return Model.ShallowClone();
		} //end: ShallowCloneOfUnderLyingModel()
		private void _Configuration_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// Every other configuration property change is ignored; only OvenType affects this
			// view model.
			if( e.PropertyName == nameof( ConfigurationSub.OvenType ) ) UpdateIsMixingOvenVisible();
		} //end: _Configuration_PropertyChanged()
		private void InitializeForDesignTime()
		{
			// The design-time path sets the same extension, export format and folder as
			// Initialize. It also applies the model defaults, but it skips
			// PreventInvalidValuesOnFileLoad and all event subscriptions.
			DefaultExtension = "MPT3";
			DefaultSelectedExportFormat = "MPT3";
			DefaultFolder = Infrastructure.Directories.Paths.Current.Methods;
			Model = new MptMethodModel();
			Model.SetDefaultValues();
		} //end: InitializeForDesignTime()
		private void Initialize()
		{
			DefaultExtension = "MPT3";
			DefaultSelectedExportFormat = "MPT3";
			DefaultFolder = Infrastructure.Directories.Paths.Current.Methods;
			// Called before the Model instance below is created.
			PreventInvalidValuesOnFileLoad();
			// Unlike the design-time path, SetDefaultValues is not called here. Assigning through
			// the Model setter attaches Model_PropertyChanged before any edits can arrive.
			Model = new MptMethodModel();
			// IsMixingOvenVisible is set from the configuration at construction and recomputed
			// when the configuration raises an OvenType change. Without a configuration it stays false.
			SubscribeToEvents();
			if( null != _Configuration ) UpdateIsMixingOvenVisible();
		} //end: Initialize()
		private void SubscribeToEvents()
		{
			// The view model subscribes to its own PropertyChanged, so each name re-raised from
			// the model is validated. For example, writing BulkHead1BakeOutTemperature reaches
			// Model, the model's notification reaches Model_PropertyChanged, and the re-raised
			// name reaches MethodViewModel_PropertyChanged, which validates it.
			PropertyChanged += MethodViewModel_PropertyChanged;
			if( null != _Configuration ) _Configuration.PropertyChanged += _Configuration_PropertyChanged;
		} //end: SubscribeToEvents()
		private void UnsubscribeFromEvents()
		{
			// This mirrors SubscribeToEvents handler for handler, including the null check on
			// _Configuration. Keep the two in step so no handler outlives Dispose.
			PropertyChanged -= MethodViewModel_PropertyChanged;
			if( null != _Configuration ) _Configuration.PropertyChanged -= _Configuration_PropertyChanged;
		} //end: UnsubscribeFromEvents()
		private void MethodViewModel_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			try
			{
				// A validation exception is written to Trace, message first and then stack trace,
				// and then swallowed. It therefore does not propagate back into the property
				// setter that raised the event.
				ValidateProperty( e.PropertyName );
			} catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
				Trace.WriteLine( ex.StackTrace );
			}
		}
		private void Model_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// The name is re-raised before the file-loading check, so bindings and validation see
			// model changes even while a file is loading. Only the dirty-state updates below are
			// skipped in that case.
			RaisePropertyChanged( e.PropertyName );
			//when these get loaded, the RequireSave property would get set to true...without this the AreModelsSame method would always be false...
			if( IsFileLoading ) return;
			// Any model change outside file loading marks the method as needing a save, even if
			// the new value equals the old one.
			RequireSave = true;
			// Cleared to an empty string on each such edit, so the last save time no longer shows
			// once the method has changed.
			FileSavedAt = string.Empty;
		} //end: Model_PropertyChanged()
		/// <summary>
		/// Called from the OvenType change handler and from Initialize, both only when _Configuration
		/// exists, so _Configuration is not null here. The mixing oven fields are shown only for
		/// OvenTypes.Mixing.
		/// </summary>
		private void UpdateIsMixingOvenVisible()
		{
			// For example, if OvenType changes to OvenTypes.Mixing, the value becomes true; for
			// any other oven type it becomes false.
			if( _Configuration.OvenType == OvenTypes.Mixing ) IsMixingOvenVisible = true;
			else IsMixingOvenVisible = false;
		} //end: UpdateIsMixingOvenVisible()
		protected override void Dispose( bool disposing )
		{
			if( !_Disposed )
			{
				// Handlers and the ConfigurationSub are released only when disposing is true. The
				// _Disposed flag is set in either case.
				if( disposing )
				{
					UnsubscribeFromEvents();
					// The null-conditional call is needed because _Configuration is null when the
					// parameterless constructor was used.
					_Configuration?.Dispose();
				}
				_Disposed = true;
			}
			// base.Dispose is called on every call, including repeated ones; only this class's own
			// cleanup is guarded by _Disposed.
			base.Dispose( disposing );
		} //end: Dispose()
	} //end: class
} //end: namespace

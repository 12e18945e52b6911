/*
 * Holds one method's instrument setpoints as properties a view can bind to: temperatures,
 * durations, flow rates, volumes, enable flags and option choices. Every setter calls Prism's
 * BindableBase.SetProperty, which stores the value and raises PropertyChanged only when the new
 * value differs from the stored one, so bound views refresh only on real changes. There is no
 * constructor that sets values, so a new instance holds zero and false until SetDefaultValues
 * assigns defaults through those same setters. ShallowClone copies all fields in one step without
 * going through any setter.
 */
using Brivabex.Infrastructure;
using Brivabex.Infrastructure.Enums;
using Prism.Mvvm;
using Belrador.MVVM.Models;
using Belrador.MVVM.Interfaces;
using Brivabex.Modules.Methods.Interfaces;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;

namespace Brivabex.Modules.Methods.Models.Cts
{
    /// <summary>
    /// Both generic interfaces are closed over CtsMethodModel itself. The other interfaces are
    /// implemented by this same object, so a write made through any of them lands in the same
    /// backing field a bound view reads.
    /// </summary>
    public class CtsMethodModel : BindableBase, IFileModel<CtsMethodModel>, IShallowCloneable<CtsMethodModel>, ICtsMethodModel, IRotaryAutoSamplerSetpoints, IRotaryAutoSamplerMethodSetpoints, IE7650Setpoints
    {
        #region Private Fields

		/// <summary>
		/// Back the nine RAS properties: the numeral in each field name matches the numeral in its
		/// RAS1, RAS2 or RAS3 property. SAMPTEMP backs SampleTemperature, VLVTEMP backs
		/// ValveTemperature, and XFERTEMP backs TransferLineTemperature.
		/// </summary>
		private double _AS1_SAMPTEMP_SET;
		private double _AS1_VLVTEMP_SET;
		private double _AS1_XFERTEMP_SET;
		private double _AS2_SAMPTEMP_SET;
		private double _AS2_VLVTEMP_SET;
		private double _AS2_XFERTEMP_SET;
		private double _AS3_SAMPTEMP_SET;
		private double _AS3_VLVTEMP_SET;
		private double _AS3_XFERTEMP_SET;
		/// <summary>
		/// Backs Atmopshere, which uses the same spelling, so a search for either name finds the
		/// pair.
		/// </summary>
		private double _Atmopshere;
		/// <summary>
		/// The _BulkN_ bake, desorb and trap fields back the BulkHeadN BakeOutTemperature,
		/// DesorbTemperature and TrappingTemperature properties, whose names do not match these
		/// fields. The preheat and inject fields below keep their property names.
		/// </summary>
		private double _Bulk1_Bake_Temp;
		private double _Bulk1_Desorb_Temp;
		private double _Bulk1_Trap_temp;
		private double _Bulk2_Bake_Temp;
		private double _Bulk2_Desorb_Temp;
		private double _Bulk2_Trap_Temp;
		private double _BulkHead1M2PreheatTemperature;
		private double _BulkHead1PreheatTemperature;
		private double _BulkHead2M2InjectTemperature;
		/// <summary>
		/// Backs IsDowCryoFree, so a search by the property name will not find this field.
		/// </summary>
		private bool _CryoFree;
		/// <summary>
		/// Back CalStdPreflushDuration (seconds) and CalStdTrappingFlowRate.
		/// </summary>
		private double _CSTD_PreflushTime;
		private double _CSTD_TrapFlowRate;
		/// <summary>
		/// Backs IsExtendedGCSplitValveEnabled; note the capital P in the field name when
		/// searching.
		/// </summary>
		private bool _ExtendedGCSPlitValve;
		/// <summary>
		/// Backing fields for the two option properties, which SetDefaultValues sets to Step14 and
		/// Splitless.
		/// </summary>
		private GCReadyWaitOption _GCReadyWaitOption;
		private GCSplitOption _GCSplitOption;
		private double _GCTransferLine_Temp;
		private double _InjectionDuration;
		private double _InstrumentVolume;
		/// <summary>
		/// Backs IsSampleHeated.
		/// </summary>
		private bool _IsHeated;
		private bool _IsM2FlushEnabled;
		private bool _IsPressureReductionEnabled;
		/// <summary>
		/// Backs IsASPreFlushEnabled. No property carries this field's own name.
		/// </summary>
		private bool _IsStep19Enabled;
		private bool _IsSweepPurgeInletFlushEnabled;
		private bool _IsSystemPulseEvacEnabled;
		/// <summary>
		/// Back IntStdPreflushDuration and IntStdTrappingFlowRate.
		/// </summary>
		private double _ISTD_PreflushTime;
		private double _ISTD_TrapFlowRate;
		private bool _IsTwoStageBakeOutEnabled;
		/// <summary>
		/// Backs IsPulseVacuumBakeOutEnabled, not a property named IsVacuumBakeOutEnabled.
		/// </summary>
		private bool _IsVacuumBakeOutEnabled;
		private bool _IsM2PreDesorbH2OEliminationEnabled;
		private double _LargeSampleFlushVolume;
		private double _M1CoolPurgeVolume;
		private double _M1PreheatHoldDuration;
		private double _M1MidRampTemperature;
		private double _M1M2_TrapFlowRate;
		private double _M1M2_Volume;
		private double _M2BakeOutDuration;
		/// <summary>
		/// Backs Trap2M1M2Temperature, not a property named after M2Temp.
		/// </summary>
		private double _M2Temp_M1M2;
		/// <summary>
		/// This is the only int setpoint. MixingOvenPercentage accepts any int, because no setter
		/// here clamps it to a percentage range.
		/// </summary>
		private int _MixingOvenPercentage;
		private double _MixingOvenTemperature;
		/// <summary>
		/// The mod1 and mod2 fields back the Trap1 and Trap2 bake, desorb, preheat and trapping
		/// temperature properties, matched by the same suffix.
		/// </summary>
		private double _mod1_bake_temp;
		private double _mod1_desorb_temp;
		private double _mod1_preheat_temp;
		private double _mod1_trap_temp;
		private double _mod2_bake_temp;
		private double _mod2_desorb_temp;
		private double _mod2_preheat_temp;
		private double _mod2_trap_temp;
		/// <summary>
		/// Backs RotaryValveBlockTemperature, which is separate from the four RotaryValveBlock
		/// fields for bake-out, M1M2 and the two preheats.
		/// </summary>
		private double _Mpos_temp;
		private double _PostInjectDelayDuration;
		/// <summary>
		/// Backs IsPostInjectionDelayGCSplitValveEnabled.
		/// </summary>
		private bool _PostInjectionDelayGCSplitValve;
		private double _PreM1GasFlushDuration;
		private double _PressureReductionSetpoint;
		/// <summary>
		/// Pulse evacuation settings. The attempt count is stored as a double like the volumes, so
		/// a fractional count is stored as given.
		/// </summary>
		private double _PulseEvacAttempts;
		private double _PulseEvacInletCutOff;
		private double _PulseEvacReservoir;
		private double _PulseEvacReservoirCutOff;
		private double _PulseEvacReservoirDiff;
		private PulseEvacMode _PulseEvacType;
		private double _PulseEvacVolumeCutOff;
		private double _RotaryValveBlockBakeOutTemperature;
		private double _RotaryValveBlockM1M2Temperature;
		private double _RotaryValveBlockM1PreheatTemperature;
		private double _RotaryValveBlockM2PreheatTemperature;
		/// <summary>
		/// The Sample_ fields back SamplePreflushDuration, OvenPreheatDuration and
		/// SampleTrappingFlowRate. _SampleInlet_Temp backs SampleTransferLineTemperature.
		/// </summary>
		private double _Sample_PreflushTime;
		private double _Sample_PreheatTime;
		private double _Sample_TrapFlowRate;
		private double _SampleInlet_Temp;
		private double _SampleLoopFlushDuration;
		private double _SmallSampleFlushVolume;
		/// <summary>
		/// The SP_ fields back FlushPreFlushDuration, FlushTrappingFlowRate and FlushVolume.
		/// </summary>
		private double _SP_PreFlushTime;
		private double _SP_TrapFlowRate;
		private double _SP_Volume;
		private double _StageTwoBakeOutDuration;
		private double _StageTwoBakeOutTemperature;
		/// <summary>
		/// Heater pairs: each TC_ temperature field has a matching _IsEnabled flag. The Aux pairs
		/// surface as TCAux1/TCAux2 and their IsEnabled properties. The Gripper, LineJuncBlk,
		/// LineToGC7200, LoopHeater, Oven and TransferLine flags surface as IsWait…Enabled
		/// properties.
		/// </summary>
		private double _TC_Aux1;
		private bool _TC_Aux1_IsEnabled;
		private double _TC_Aux2;
		private bool _TC_Aux2_IsEnabled;
		private double _TC_Gripper;
		private bool _TC_Gripper_IsEnabled;
		private double _TC_LineJuncBlk;
		private bool _TC_LineJuncBlk_IsEnabled;
		private double _TC_LineToGC7200;
		private bool _TC_LineToGC7200_IsEnabled;
		private double _TC_LoopHeater;
		private bool _TC_LoopHeater_IsEnabled;
		private double _TC_Oven;
		private bool _TC_Oven_IsEnabled;
		private double _TC_TransferLine;
		private bool _TC_TransferLine_IsEnabled;
		private double _Trap2M2M3Duration;
		private double _Trap2PreheatDuration;
		/// <summary>
		/// Backs IsPresCompCalcEnabled.
		/// </summary>
		private bool _Use_Pres_Comp;

        #endregion

        public double Atmopshere
        {
            get { return _Atmopshere; }
            // SetProperty compares the value with the field and returns without raising an event
            // when they are equal. On a fresh instance, assigning 0.0 here stays silent, while
            // assigning 1.0 stores it and raises PropertyChanged for "Atmopshere". Prism takes the
            // property name from the calling member.
            set { SetProperty(ref _Atmopshere, value); }
        }

        /// <summary>
        /// Reads and writes _Bulk1_Bake_Temp. The three BulkHead1 and three BulkHead2 bake, desorb
        /// and trapping properties all map to these shorter _BulkN_ field names.
        /// </summary>
        public double BulkHead1BakeOutTemperature
        {
            get { return _Bulk1_Bake_Temp; }
            set { SetProperty(ref _Bulk1_Bake_Temp, value); }
        }

        public double BulkHead1DesorbTemperature
        {
            get { return _Bulk1_Desorb_Temp; }
            set { SetProperty(ref _Bulk1_Desorb_Temp, value); }
        }

        /// <summary>
        /// One of several bulk head temperatures that SetDefaultValues starts at 150.0.
        /// </summary>
        public double BulkHead1M2PreheatTemperature
        {
            get { return _BulkHead1M2PreheatTemperature; }
            set { SetProperty(ref _BulkHead1M2PreheatTemperature, value); }
        }

        public double BulkHead1PreheatTemperature
        {
            get { return _BulkHead1PreheatTemperature; }
            set { SetProperty(ref _BulkHead1PreheatTemperature, value); }
        }

        public double BulkHead1TrappingTemperature
        {
            get { return _Bulk1_Trap_temp; }
            set { SetProperty(ref _Bulk1_Trap_temp, value); }
        }

        public double BulkHead2BakeOutTemperature
        {
            get { return _Bulk2_Bake_Temp; }
            set { SetProperty(ref _Bulk2_Bake_Temp, value); }
        }

        public double BulkHead2DesorbTemperature
        {
            get { return _Bulk2_Desorb_Temp; }
            set { SetProperty(ref _Bulk2_Desorb_Temp, value); }
        }

        public double BulkHead2M2InjectTemperature
        {
            get { return _BulkHead2M2InjectTemperature; }
            set { SetProperty(ref _BulkHead2M2InjectTemperature, value); }
        }

        public double BulkHead2TrappingTemperature
        {
            get { return _Bulk2_Trap_Temp; }
            set { SetProperty(ref _Bulk2_Trap_Temp, value); }
        }

        /// <summary>
        /// Units: seconds
        /// </summary>
        public double CalStdPreflushDuration
        {
            get { return _CSTD_PreflushTime; }
            set { SetProperty(ref _CSTD_PreflushTime, value); }
        }

        /// <summary>
        /// Unit-less here, unlike the preflush duration above. SetDefaultValues uses 20.0, the same
        /// as the other trapping flow rates apart from M1M2.
        /// </summary>
        public double CalStdTrappingFlowRate
        {
            get { return _CSTD_TrapFlowRate; }
            set { SetProperty(ref _CSTD_TrapFlowRate, value);}
        }

        /// <summary>
        /// Units: seconds
        /// </summary>
        public double FlushPreFlushDuration
        {
            get { return _SP_PreFlushTime; }
            set { SetProperty(ref _SP_PreFlushTime, value); }
        }

        /// <summary>
        /// Units: mL/min
        /// </summary>
        public double FlushTrappingFlowRate
        {
            get { return _SP_TrapFlowRate; }
            set { SetProperty(ref _SP_TrapFlowRate, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double FlushVolume
        {
            get { return _SP_Volume; }
            set { SetProperty(ref _SP_Volume, value); }
        }

        /// <summary>
        /// Option property stored as given: no setter here checks the chosen member against other
        /// settings.
        /// </summary>
        public GCReadyWaitOption GCReadyWaitOption
        {
            get { return _GCReadyWaitOption; }
            set { SetProperty(ref _GCReadyWaitOption, value); }
        }

        public GCSplitOption GCSplitOption
        {
            get { return _GCSplitOption; }
            set { SetProperty(ref _GCSplitOption, value); }
        }
        public double GCTransferLineTemperature
        {
            get { return _GCTransferLine_Temp; }
            set { SetProperty(ref _GCTransferLine_Temp, value); }
        }

        /// <summary>
        /// Paired with IsWaitForGripperEnabled through the _TC_Gripper fields. The defaults are
        /// 140.0 and true.
        /// </summary>
        public double GripperTemperature
        {
            get { return _TC_Gripper; }
            set { SetProperty(ref _TC_Gripper, value);}
        }

        /// <summary>
        /// Defaults to 1.4, the only default with a fractional part.
        /// </summary>
        public double InjectionDuration
        {
            get { return _InjectionDuration; }
            set { SetProperty(ref _InjectionDuration, value); }
        }
        
        /// <summary>
        /// Units: mL
        /// </summary>
        public double InstrumentVolume
        {
            get { return _InstrumentVolume; }
            set { SetProperty(ref _InstrumentVolume, value); }
        }

        /// <summary>
        /// Units: seconds
        /// </summary>
        public double IntStdPreflushDuration
        {
            get { return _ISTD_PreflushTime; }
            set { SetProperty(ref _ISTD_PreflushTime, value); }
        }

        /// <summary>
        /// Units: mL/min
        /// </summary>
        public double IntStdTrappingFlowRate
        {
            get { return _ISTD_TrapFlowRate; }
            set { SetProperty(ref _ISTD_TrapFlowRate, value); }
        }

        /// <summary>
        /// Stored in _IsStep19Enabled, so renaming either side means tracking this mapping by hand.
        /// </summary>
        public bool IsASPreFlushEnabled
        {
            get { return _IsStep19Enabled; }
            set { SetProperty(ref _IsStep19Enabled, value); }
        }

        public bool IsM2PreDesorbH2OEliminationEnabled
        {
            get { return _IsM2PreDesorbH2OEliminationEnabled; }
            set { SetProperty(ref _IsM2PreDesorbH2OEliminationEnabled, value); }
        }
        /// <summary>
        /// Maps to _CryoFree and defaults to false.
        /// </summary>
        public bool IsDowCryoFree
        {
            get { return _CryoFree; }
            set { SetProperty(ref _CryoFree, value); }
        }

        public bool IsExtendedGCSplitValveEnabled
        {
            get { return _ExtendedGCSPlitValve; }
            set { SetProperty(ref _ExtendedGCSPlitValve, value); }
        }
        /// <summary>
        /// SetDefaultValues does not assign this flag, so it keeps whatever it held when defaults
        /// are applied.
        /// </summary>
        public bool IsM2FlushEnabled
        {
            get { return _IsM2FlushEnabled; }
            set { SetProperty(ref _IsM2FlushEnabled, value); }
        }

        public bool IsPostInjectionDelayGCSplitValveEnabled
        {
            get { return _PostInjectionDelayGCSplitValve; }
            set { SetProperty(ref _PostInjectionDelayGCSplitValve, value); }
        }
        /// <summary>
        /// Stored in _Use_Pres_Comp and defaults to false.
        /// </summary>
        public bool IsPresCompCalcEnabled
        {
            get { return _Use_Pres_Comp; }
            set { SetProperty(ref _Use_Pres_Comp, value); }
        }

        /// <summary>
        /// Like IsM2FlushEnabled, this flag and PressureReductionSetpoint are not assigned in
        /// SetDefaultValues.
        /// </summary>
        public bool IsPressureReductionEnabled
        {
            get { return _IsPressureReductionEnabled; }
            set { SetProperty(ref _IsPressureReductionEnabled, value); }
        }

        public bool IsPulseVacuumBakeOutEnabled
        {
            get { return _IsVacuumBakeOutEnabled; }
            set { SetProperty(ref _IsVacuumBakeOutEnabled, value); }
        }

        public bool IsSampleHeated
        {
            get { return _IsHeated; }
            set { SetProperty(ref _IsHeated, value);}
        }

        /// <summary>
        /// Not assigned in SetDefaultValues. Neither is IsSystemPulseEvacEnabled below it.
        /// </summary>
        public bool IsSweepPurgeInletFlushEnabled
        {
            get { return _IsSweepPurgeInletFlushEnabled; }
            set { SetProperty(ref _IsSweepPurgeInletFlushEnabled, value); }
        }

        public bool IsSystemPulseEvacEnabled
        {
            get { return _IsSystemPulseEvacEnabled; }
            set { SetProperty(ref _IsSystemPulseEvacEnabled, value); }
        }

        public bool IsTwoStageBakeOutEnabled
        {
            get { return _IsTwoStageBakeOutEnabled; }
            set { SetProperty(ref _IsTwoStageBakeOutEnabled, value); }
        }

        /// <summary>
        /// Enable flag for the gripper heater pair, surfaced under a wait-oriented name while the
        /// field keeps the TC_ naming.
        /// </summary>
        public bool IsWaitForGripperEnabled
        {
            get { return _TC_Gripper_IsEnabled; }
            set { SetProperty(ref _TC_Gripper_IsEnabled, value);}
        }
        /// <summary>
        /// Backed by _TC_LoopHeater_IsEnabled and paired with LoopValveBlockTemperature. The
        /// defaults are true and 140.0.
        /// </summary>
        public bool IsWaitForLoopValveBlockEnabled
        {
            get { return _TC_LoopHeater_IsEnabled; }
            set { SetProperty(ref _TC_LoopHeater_IsEnabled, value); }
        }
        /// <summary>
        /// Paired with OvenTemperature. This wait flag defaults to false while the temperature
        /// defaults to 0.0.
        /// </summary>
        public bool IsWaitForOvenEnabled
        {
            get { return _TC_Oven_IsEnabled; }
            set { SetProperty(ref _TC_Oven_IsEnabled, value); }
        }
        public bool IsWaitForTransferLineEnabled
        {
            get { return _TC_TransferLine_IsEnabled; }
            set { SetProperty(ref _TC_TransferLine_IsEnabled, value); }
        }
        /// <summary>
        /// Backed by _TC_LineToGC7200_IsEnabled and paired with TransferLineTo7200Temperature.
        /// </summary>
        public bool IsWaitForTransferLineTo7200Enabled
        {
            get { return _TC_LineToGC7200_IsEnabled; }
            set { SetProperty(ref _TC_LineToGC7200_IsEnabled, value); }
        }

        /// <summary>
        /// Defaults to false with JunctionBlockTemperature at 0.0.
        /// </summary>
        public bool IsWaitJunctionBlockEnabled
        {
            get { return _TC_LineJuncBlk_IsEnabled; }
            set { SetProperty(ref _TC_LineJuncBlk_IsEnabled, value); }
        }

        public double JunctionBlockTemperature
        {
            get { return _TC_LineJuncBlk; }
            set { SetProperty(ref _TC_LineJuncBlk, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double LargeSampleFlushVolume
        {
            get { return _LargeSampleFlushVolume; }
            set { SetProperty(ref _LargeSampleFlushVolume, value); }
        }

        /// <summary>
        /// Reads _TC_LoopHeater, not a field named after the valve block.
        /// </summary>
        public double LoopValveBlockTemperature
        {
            get { return _TC_LoopHeater; }
            set { SetProperty(ref _TC_LoopHeater, value); }
        }

        /// <summary>
        /// Units: mL.
        /// </summary>
        public double M1CoolPurgeVolume
        {
            get { return _M1CoolPurgeVolume; }
            set { SetProperty(ref _M1CoolPurgeVolume, value); }
        }

        public double M1PreheatHoldDuration
        {
            get { return _M1PreheatHoldDuration; }
            set { SetProperty(ref _M1PreheatHoldDuration, value); }
        }

        public double M1MidRampTemperature
        {
            get { return _M1MidRampTemperature; }
            set { SetProperty(ref _M1MidRampTemperature, value); }
        }

        /// <summary>
        /// Units: mL/Min
        /// </summary>
        public double M1M2TrappingFlowRate
        {
            get { return _M1M2_TrapFlowRate; }
            set { SetProperty(ref _M1M2_TrapFlowRate, value);}
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double M1M2Volume
        {
            get { return _M1M2_Volume; }
            set { SetProperty(ref _M1M2_Volume, value);}
        }

        public double M2BakeOutDuration
        {
            get { return _M2BakeOutDuration; }
            set { SetProperty(ref _M2BakeOutDuration, value);}
        }

        /// <summary>
        /// SetProperty here works on int, so assigning the same whole number twice raises one
        /// PropertyChanged, not two.
        /// </summary>
        public int MixingOvenPercentage
        {
            get { return _MixingOvenPercentage; }
            set { SetProperty(ref _MixingOvenPercentage, value); }
        }

        public double MixingOvenTemperature
        {
            get { return _MixingOvenTemperature; }
            set { SetProperty(ref _MixingOvenTemperature, value); }
        }

        /// <summary>
        /// Units: seconds
        /// </summary>
        public double OvenPreheatDuration
        {
            // Stored in _Sample_PreheatTime and defaults to 0.0 seconds.
            get { return _Sample_PreheatTime; }
            set { SetProperty(ref _Sample_PreheatTime, value); }
        }
        /// <summary>
        /// Stored in _TC_Oven, not in _MixingOvenTemperature, which backs a separate property.
        /// </summary>
        public double OvenTemperature
        {
            get { return _TC_Oven; }
            set { SetProperty(ref _TC_Oven,value); }
        }

        public double PostInjectDelayDuration
        {
            get { return _PostInjectDelayDuration; }
            set { SetProperty(ref _PostInjectDelayDuration, value); }
        }
        public double PreM1GasFlushDuration
        {
            get { return _PreM1GasFlushDuration; }
            set { SetProperty(ref _PreM1GasFlushDuration, value); }
        }
        
        /// <summary>
        /// SetDefaultValues does not assign this value, so it keeps whatever it held before
        /// defaults are applied.
        /// </summary>
        public double PressureReductionSetpoint
        {
            get { return _PressureReductionSetpoint; }
            set { SetProperty(ref _PressureReductionSetpoint, value); }
        }

        /// <summary>
        /// Defaults to 3.0. Any double is stored, including negatives and fractions.
        /// </summary>
        public double PulseEvacAttempts
        {
            get { return _PulseEvacAttempts; }
            set { SetProperty(ref _PulseEvacAttempts, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double PulseEvacInletCutOff
        {
            get { return _PulseEvacInletCutOff; }
            set { SetProperty(ref _PulseEvacInletCutOff, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double PulseEvacReservoir
        {
            get { return _PulseEvacReservoir; }
            set { SetProperty(ref _PulseEvacReservoir, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double PulseEvacReservoirCutOff
        {
            get { return _PulseEvacReservoirCutOff; }
            set { SetProperty(ref _PulseEvacReservoirCutOff, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double PulseEvacReservoirDiff
        {
            get { return _PulseEvacReservoirDiff; }
            set { SetProperty(ref _PulseEvacReservoirDiff, value); }
        }

        /// <summary>
        /// Option property with the default PulseEvacMode.Off. The cut-off and reservoir values are
        /// still stored and defaulted independently of this choice.
        /// </summary>
        public PulseEvacMode PulseEvacType
        {
            get { return _PulseEvacType; }
            set { SetProperty(ref _PulseEvacType, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double PulseEvacVolumeCutOff
        {
            get { return _PulseEvacVolumeCutOff; }
            set { SetProperty(ref _PulseEvacVolumeCutOff, value); }
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS1SampleTemperature
        {
            get { return _AS1_SAMPTEMP_SET; }
            set { SetProperty(ref _AS1_SAMPTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS1TransferLineTemperature
        {
            get { return _AS1_XFERTEMP_SET; }
            set { SetProperty(ref _AS1_XFERTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS1ValveTemperature
        {
            get { return _AS1_VLVTEMP_SET; }
            set { SetProperty(ref _AS1_VLVTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS2SampleTemperature
        {
            get { return _AS2_SAMPTEMP_SET; }
            set { SetProperty(ref _AS2_SAMPTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS2TransferLineTemperature
        {
            get { return _AS2_XFERTEMP_SET; }
            set { SetProperty(ref _AS2_XFERTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS2ValveTemperature
        {
            get { return _AS2_VLVTEMP_SET; }
            set { SetProperty(ref _AS2_VLVTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS3SampleTemperature
        {
            get { return _AS3_SAMPTEMP_SET; }
            set { SetProperty(ref _AS3_SAMPTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS3TransferLineTemperature
        {
            get { return _AS3_XFERTEMP_SET; }
            set { SetProperty(ref _AS3_XFERTEMP_SET, value);}
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RAS3ValveTemperature
        {
            get { return _AS3_VLVTEMP_SET; }
            set { SetProperty(ref _AS3_VLVTEMP_SET, value);}
        }

        public double RotaryValveBlockBakeOutTemperature
        {
            get { return _RotaryValveBlockBakeOutTemperature; }
            set { SetProperty(ref _RotaryValveBlockBakeOutTemperature, value); }
        }

        /// <summary>
        /// Units: °C
        /// </summary>
        public double RotaryValveBlockM1M2Temperature
        {
            get { return _RotaryValveBlockM1M2Temperature; }
            set { SetProperty(ref _RotaryValveBlockM1M2Temperature, value);}
        }

        public double RotaryValveBlockM1PreheatTemperature
        {
            get { return _RotaryValveBlockM1PreheatTemperature; }
            set { SetProperty(ref _RotaryValveBlockM1PreheatTemperature, value); }
        }

        public double RotaryValveBlockM2PreheatTemperature
        {
            get { return _RotaryValveBlockM2PreheatTemperature; }
            set { SetProperty(ref _RotaryValveBlockM2PreheatTemperature, value); }
        }

        /// <summary>
        /// Backed by _Mpos_temp, the only RotaryValveBlock property whose field does not share its
        /// name.
        /// </summary>
        public double RotaryValveBlockTemperature
        {
            get { return _Mpos_temp; }
            set { SetProperty(ref _Mpos_temp, value); }
        }

        public double SampleLoopFlushDuration
        {
            get { return _SampleLoopFlushDuration; }
            set { SetProperty(ref _SampleLoopFlushDuration, value); }
        }

        public double SamplePreflushDuration
        {
            get { return _Sample_PreflushTime; }
            set { SetProperty(ref _Sample_PreflushTime, value); }
        }

        /// <summary>
        /// Backed by _SampleInlet_Temp and defaults to 0.0.
        /// </summary>
        public double SampleTransferLineTemperature
        {
            get { return _SampleInlet_Temp; }
            set { SetProperty(ref _SampleInlet_Temp, value); }
        }

        public double SampleTrappingFlowRate
        {
            get { return _Sample_TrapFlowRate; }
            set { SetProperty(ref _Sample_TrapFlowRate, value); }
        }

        /// <summary>
        /// Units: mL
        /// </summary>
        public double SmallSampleFlushVolume
        {
            get { return _SmallSampleFlushVolume; }
            set { SetProperty(ref _SmallSampleFlushVolume, value); }
        }

        public double StageTwoBakeOutDuration
        {
            get { return _StageTwoBakeOutDuration; }
            set { SetProperty(ref _StageTwoBakeOutDuration, value); }
        }
        public double StageTwoBakeOutTemperature
        {
            get { return _StageTwoBakeOutTemperature; }
            set { SetProperty(ref _StageTwoBakeOutTemperature, value); }
        }

        /// <summary>
        /// Raw value of the first auxiliary heater. It defaults to 0.0, with TCAux1IsEnabled false.
        /// </summary>
        public double TCAux1
        {
            get { return _TC_Aux1; }
            set { SetProperty(ref _TC_Aux1, value);}
        }

        public bool TCAux1IsEnabled
        {
            get { return _TC_Aux1_IsEnabled; }
            set { SetProperty(ref _TC_Aux1_IsEnabled, value); }
        }
        public double TCAux2
        {
            get { return _TC_Aux2; }
            set { SetProperty(ref _TC_Aux2, value);}
        }

        public bool TCAux2IsEnabled
        {
            get { return _TC_Aux2_IsEnabled; }
            set { SetProperty(ref _TC_Aux2_IsEnabled, value); }
        }

        /// <summary>
        /// Backed by _TC_TransferLine and distinct from GCTransferLineTemperature,
        /// SampleTransferLineTemperature and TransferLineTo7200Temperature, which each have their
        /// own fields.
        /// </summary>
        public double TransferLineTemperature
        {
            get { return _TC_TransferLine; }
            set { SetProperty(ref _TC_TransferLine, value);}
        }

        public double TransferLineTo7200Temperature
        {
            get { return _TC_LineToGC7200; }
            set { SetProperty(ref _TC_LineToGC7200, value);}
        }

        /// <summary>
        /// The four Trap1 temperatures default in rising order: trapping 35.0, preheat 90.0, desorb
        /// 140.0, bake-out 160.0.
        /// </summary>
        public double Trap1BakeOutTemperature
        {
            get { return _mod1_bake_temp; }
            set { SetProperty(ref _mod1_bake_temp, value); }
        }

        public double Trap1DesorbTemperature
        {
            get { return _mod1_desorb_temp; }
            set { SetProperty(ref _mod1_desorb_temp, value); }
        }

        public double Trap1PreheatTemperature
        {
            get { return _mod1_preheat_temp; }
            set { SetProperty(ref _mod1_preheat_temp, value); }
        }

        public double Trap1TrappingTemperature
        {
            get { return _mod1_trap_temp; }
            set { SetProperty(ref _mod1_trap_temp, value); }
        }

        /// <summary>
        /// The Trap2 bake-out default of 180.0 is the highest Trap2 default, above desorb at 170.0.
        /// </summary>
        public double Trap2BakeOutTemperature
        {
            get { return _mod2_bake_temp; }
            set { SetProperty(ref _mod2_bake_temp, value); }
        }

        public double Trap2DesorbTemperature
        {
            get { return _mod2_desorb_temp; }
            set { SetProperty(ref _mod2_desorb_temp, value); }
        }

        /// <summary>
        /// Backed by _M2Temp_M1M2 rather than a mod2 field, even though the property carries the
        /// Trap2 prefix.
        /// </summary>
        public double Trap2M1M2Temperature
        {
            get { return _M2Temp_M1M2; }
            set { SetProperty(ref _M2Temp_M1M2, value); }
        }

        public double Trap2M2M3Duration
        {
            get { return _Trap2M2M3Duration; }
            set { SetProperty(ref _Trap2M2M3Duration, value); }
        }

        /// <summary>
        /// Defaults to 0.0, unlike Trap2PreheatTemperature, which defaults to 160.0.
        /// </summary>
        public double Trap2PreheatDuration
        {
            get { return _Trap2PreheatDuration; }
            set { SetProperty(ref _Trap2PreheatDuration, value); }
        }

        public double Trap2PreheatTemperature
        {
            get { return _mod2_preheat_temp; }
            set { SetProperty(ref _mod2_preheat_temp, value); }
        }

        public double Trap2TrappingTemperature
        {
            get { return _mod2_trap_temp; }
            set { SetProperty(ref _mod2_trap_temp, value); }
        }

        
        /// <summary>
        /// Writes every default through the public setters rather than the fields, so each value
        /// that differs from the current one raises PropertyChanged, and values that already match
        /// stay silent. On a fresh instance, RAS1ValveTemperature goes from 0 to 80.0 and notifies,
        /// while RAS1SampleTemperature stays at 0.0 and does not. Six members are not assigned here
        /// and keep their prior values: IsM2FlushEnabled, IsM2PreDesorbH2OEliminationEnabled,
        /// IsPressureReductionEnabled, IsSweepPurgeInletFlushEnabled, IsSystemPulseEvacEnabled and
        /// PressureReductionSetpoint.
        /// </summary>
        public void SetDefaultValues()
        {
            Atmopshere = 0.0;
            // Each RAS position gets a sample temperature of 0.0 and valve and transfer line
            // temperatures of 80.0.
            RAS1SampleTemperature = 0.0;
            RAS1ValveTemperature = 80.0;
            RAS1TransferLineTemperature = 80.0;
            RAS2SampleTemperature = 0.0;
            RAS2ValveTemperature = 80.0;
            RAS2TransferLineTemperature = 80.0;
            RAS3SampleTemperature = 0.0;
            RAS3ValveTemperature = 80.0;
            RAS3TransferLineTemperature = 80.0;

            // This 15.0 is in mL, per the property's unit note.
            M1CoolPurgeVolume = 15.0;
            M2BakeOutDuration = 10.0;

            // Every bulk head temperature, in both heads and every stage, starts at 150.0.
            BulkHead1BakeOutTemperature = 150.0;
            BulkHead1DesorbTemperature = 150.0;
            BulkHead1M2PreheatTemperature = 150.0;
            BulkHead1PreheatTemperature = 150.0;
            BulkHead1TrappingTemperature = 150.0;
            BulkHead2BakeOutTemperature = 150.0;
            BulkHead2DesorbTemperature = 150.0;
            BulkHead2M2InjectTemperature = 150.0;
            BulkHead2TrappingTemperature = 150.0;
            MixingOvenPercentage = 0;
            PreM1GasFlushDuration = 15.0;
            PulseEvacInletCutOff = 0.0;
            
            // Of these five flags, only two-stage bake-out starts enabled.
            IsDowCryoFree = false;
            IsExtendedGCSplitValveEnabled = false;
            IsPostInjectionDelayGCSplitValveEnabled = false;
            IsPulseVacuumBakeOutEnabled = false;
            IsTwoStageBakeOutEnabled = true;

            // The calibration standard, internal standard and flush settings share a 10.0-second
            // preflush and a 20.0 trapping flow rate.
            CalStdPreflushDuration = 10.0;
            CalStdTrappingFlowRate = 20.0;
            GCTransferLineTemperature = 150.0;
            StageTwoBakeOutTemperature = 10.0;
            InstrumentVolume = 0.0;
            IsSampleHeated = false;
            IntStdPreflushDuration = 10.0;
            IntStdTrappingFlowRate = 20.0;
            M1M2TrappingFlowRate = 5.0;
            M1M2Volume = 30.0;
            Trap2M1M2Temperature = -40.0;
            InjectionDuration = 1.4;
            RotaryValveBlockTemperature = 150.0;
            RotaryValveBlockM1M2Temperature = 150.0;
            RotaryValveBlockM1PreheatTemperature = 150.0;
            RotaryValveBlockM2PreheatTemperature = 150.0;
            PulseEvacAttempts = 3.0;
            PulseEvacReservoir = 2.0;
            PulseEvacReservoirCutOff = 0.0;
            PulseEvacReservoirDiff = 1.0;
            PulseEvacType = PulseEvacMode.Off;
            // This cut-off is set even though pulse evacuation defaults to Off on the line above.
            PulseEvacVolumeCutOff = 501.0;
            SamplePreflushDuration = 15.0;
            OvenPreheatDuration = 0.0;
            SampleLoopFlushDuration = 60.0;
            SampleTrappingFlowRate = 20.0;
            SampleTransferLineTemperature = 0.0;
            FlushPreFlushDuration = 10.0;
            FlushTrappingFlowRate = 20.0;
            FlushVolume = 40.0;
            StageTwoBakeOutDuration = 4.0;
            GripperTemperature = 140.0;
            // The gripper, transfer line to 7200, loop valve block and transfer line waits start
            // enabled. The junction block and oven waits start disabled.
            IsWaitForGripperEnabled = true;
            JunctionBlockTemperature = 0.0;
            IsWaitJunctionBlockEnabled = false;
            TransferLineTo7200Temperature = 140.0;
            IsWaitForTransferLineTo7200Enabled = true;
            LoopValveBlockTemperature = 140.0;
            IsWaitForLoopValveBlockEnabled = true;
            OvenTemperature = 0.0;
            MixingOvenTemperature = 0.0;
            IsWaitForOvenEnabled = false;
            TransferLineTemperature = 140.0;
            IsWaitForTransferLineEnabled = true;
            IsPresCompCalcEnabled = false;
            // Assigns the Trap1 temperatures in rising order, from trapping up to bake-out.
            Trap1TrappingTemperature = 35.0;
            Trap1PreheatTemperature = 90.0;
            Trap1DesorbTemperature = 140.0;
            Trap1BakeOutTemperature = 160.0;
            Trap2TrappingTemperature = 35.0;
            Trap2M1M2Temperature = 35.0;
            Trap2PreheatTemperature = 160.0;
            Trap2PreheatDuration = 0.0;
            Trap2DesorbTemperature= 170.0;
            Trap2BakeOutTemperature = 180.0;
            PostInjectDelayDuration = 20.0;
            // The int literal 150 widens to the double 150.0 on assignment.
            RotaryValveBlockBakeOutTemperature = 150;
            // Both options are chosen by named member, not by number.
            GCReadyWaitOption = GCReadyWaitOption.Step14;
            GCSplitOption = GCSplitOption.Splitless;
            Trap2M2M3Duration = 0.0;
            IsASPreFlushEnabled = false;
            // These two flush volumes are in mL.
            LargeSampleFlushVolume = 50.0;
            SmallSampleFlushVolume = 100.0;
            TCAux1 = 0.0;
            TCAux1IsEnabled = false;
            TCAux2 = 0.0;
            TCAux2IsEnabled = false;
            // M1 preheat hold and mid-ramp defaults are the last values assigned.
            M1PreheatHoldDuration = 0.0;
            M1MidRampTemperature = 30.0;
        }

        /// <summary>
        /// MemberwiseClone builds a new object of the same runtime type and copies the fields
        /// directly, without calling any setter, so creating the copy raises no PropertyChanged.
        /// The cast always succeeds because the copy has this instance's type. The double, int and
        /// bool setpoints are values, so later edits to them on the copy leave the original
        /// unchanged.
        /// </summary>
        public CtsMethodModel ShallowClone()
        {
            return (CtsMethodModel)this.MemberwiseClone();
        }
    }
}

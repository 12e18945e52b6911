/*
 * Holds one method's setpoints as a flat set of bindable values: temperatures, durations, flow
 * rates, volumes, flags and two option values. Each value sits in a private field behind a
 * property whose setter calls Prism's SetProperty. SetProperty stores the new value and raises
 * PropertyChanged under the property's own name, and does neither when the value equals the stored
 * one. SetDefaultValues writes a fixed default into most properties through those same setters, so
 * listeners see each change that differs from the current value. ShallowClone makes a
 * field-by-field copy of the whole object.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Interfaces;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Prism.Mvvm;

namespace Brivabex.Modules.Methods.Models.C2
{
    /// <summary>
    /// One object serves every interface listed here, so a caller that reads it through any of them
    /// sees the same fields. There is no constructor, so a new instance starts with every double
    /// and int at 0 and every bool false until SetDefaultValues or individual setters run.
    /// </summary>
    public class C2MethodModel : BindableBase, IFileModel<C2MethodModel>, IShallowCloneable<C2MethodModel>,
        IC2MethodModel, IRotaryAutoSamplerSetpoints, IRotaryAutoSamplerMethodSetpoints, IE7650Setpoints
    {

        /// <summary>
        /// The nine AS fields back the RAS1 to RAS3 properties. The digit picks the RAS number, and
        /// SAMPTEMP, VLVTEMP and XFERTEMP feed SampleTemperature, ValveTemperature and
        /// TransferLineTemperature respectively.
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
        /// Backs the Atmopshere property; SetDefaultValues never assigns it, so on a new instance
        /// it stays 0.
        /// </summary>
        private double _Atmopshere;
        /// <summary>
        /// The Bulk1 and Bulk2 fields back the BulkHead1 and BulkHead2 bake-out, desorb and
        /// trapping temperatures. The bulkhead preheat, M2 preheat and M2 inject values have their
        /// own fields just below.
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
        /// Backs IsDowCryoFree; no property uses the CryoFree name itself.
        /// </summary>
        private bool _CryoFree;
        private double _CSTD_PreflushTime;
        private double _CSTD_TrapFlowRate;
        private bool _ExtendedGCSPlitValve;
        private GCReadyWaitOption _GCReadyWaitOption;
        private double _GCTransferLine_Temp;
        private double _InjectionDuration;
        private double _InstrumentVolume;
        private bool _IsHeated;
        /// <summary>
        /// Backs IsASPreFlushEnabled, so the property name, not this field name, is what
        /// PropertyChanged reports and what bindings must use.
        /// </summary>
        private bool _IsStep19Enabled;
        private double _ISTD_PreflushTime;
        private double _ISTD_TrapFlowRate;
        private bool _IsTwoStageBakeOutEnabled;
        private bool _IsVacuumBakeOutEnabled;
        private double _LargeSampleFlushVolume;
        private double _M1CoolPurgeVolume;
        private double _M1PreheatHoldDuration;
        private double _M1MidRampTemperature;
        private double _M1M2_TrapFlowRate;
        private double _M1M2_Volume;
        private double _M2BakeOutDuration;
        private double _M2Temp_M1M2;
        /// <summary>
        /// The only int setting, exposed as MixingOvenPercentage and left unassigned by
        /// SetDefaultValues.
        /// </summary>
        private int _MixingOvenPercentage;
        private double _MixingOvenTemperature;
        /// <summary>
        /// The mod1 and mod2 fields back the Trap1 and Trap2 bake-out, desorb, preheat and trapping
        /// temperature properties.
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
        /// Backs RotaryValveBlockTemperature, the plain rotary valve block value that sits
        /// alongside the four stage-specific RotaryValveBlock fields.
        /// </summary>
        private double _Mpos_temp;
        private double _PostInjectDelayDuration;
        private bool _PostInjectionDelayGCSplitValve;
        private double _PreM1GasFlushDuration;
        private double _PulseEvacAttempts;
        private double _PulseEvacInletCutOff;
        private double _PulseEvacReservoir;
        private double _PulseEvacReservoirCutOff;
        private double _PulseEvacReservoirDiff;
        /// <summary>
        /// Backs PulseEvacType. SetDefaultValues does not assign it, so a new instance keeps the
        /// default value of its type.
        /// </summary>
        private PulseEvacMode _PulseEvacType;
        private double _PulseEvacVolumeCutOff;
        private double _RotaryValveBlockBakeOutTemperature;
        private double _RotaryValveBlockM1M2Temperature;
        private double _RotaryValveBlockM1PreheatTemperature;
        private double _RotaryValveBlockM2PreheatTemperature;
        /// <summary>
        /// _Sample_PreheatTime backs OvenPreheatDuration, while the other two Sample fields back
        /// SamplePreflushDuration and SampleTrappingFlowRate.
        /// </summary>
        private double _Sample_PreflushTime;
        private double _Sample_PreheatTime;
        private double _Sample_TrapFlowRate;
        /// <summary>
        /// Backs SampleTransferLineTemperature.
        /// </summary>
        private double _SampleInlet_Temp;
        private double _SmallSampleFlushVolume;
        /// <summary>
        /// The SP fields back the three Flush properties: pre-flush duration, trapping flow rate
        /// and volume.
        /// </summary>
        private double _SP_PreFlushTime;
        private double _SP_TrapFlowRate;
        private double _SP_Volume;
        private double _StageTwoBakeOutDuration;
        private double _StageTwoBakeOutTemperature;
        /// <summary>
        /// Each TC value field pairs with an IsEnabled flag. For the gripper, line junction block,
        /// line to GC7200, loop heater, oven and transfer line, the flag surfaces as an IsWaitFor
        /// or IsWait property and the value under a descriptive temperature name. The two Aux pairs
        /// surface as TCAux1, TCAux2 and their IsEnabled properties.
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
        /// The four C2 temperatures here get defaults in SetDefaultValues. _Use_Pres_Comp backs
        /// IsPresCompCalcEnabled. The C2 column, trap transfer, separation and stage-three fields
        /// get no default.
        /// </summary>
        private double _C2BakeOutTemperature;
        private double _C2DesorbTemperature;
        private double _C2PreheatTemperature;
        private double _C2TrappingTemperature;
        private bool _Use_Pres_Comp;
        private double _C2ColumnRampPercentage;
        private double _C2ColumnInjectionTemperature;
        private double _C2ColumnBakeOutTemperature;
        private double _C2ColumnTrappingTemperature;
        private double _C2ColumnPreheatDuration;
        private double _C2TrapTransferDuration;
        private double _C2TrapSeperationDuration;
        private double _StageThreeBakeOutDuration;
        private double _C2ColumnSeperationTemperature;

        /// <summary>
        /// Backs IsM2FlushEnabled.
        /// </summary>
        private bool _IsM2FlushEnabled;


        /// <summary>
        /// Not assigned by SetDefaultValues, so it is false on a new instance and keeps any earlier
        /// value after defaults are applied.
        /// </summary>
        public bool IsM2FlushEnabled
        {
            get { return _IsM2FlushEnabled; }
            set { SetProperty(ref _IsM2FlushEnabled, value); }
        }

        /// <summary>
        /// Like the C2 column, transfer and separation settings below, this has no default in
        /// SetDefaultValues and starts at 0.
        /// </summary>
        public double StageThreeBakeOutDuration
        {
            get { return _StageThreeBakeOutDuration; }
            set { SetProperty(ref _StageThreeBakeOutDuration, value); }
        }

        /// <summary>
        /// The property name spells Seperation as shown, and PropertyChanged reports it with that
        /// spelling.
        /// </summary>
        public double C2ColumnSeperationTemperature
        {
            get { return _C2ColumnSeperationTemperature; }
            set { SetProperty(ref _C2ColumnSeperationTemperature, value); }
        }

        public double C2TrapSeperationDuration
        {
            get { return _C2TrapSeperationDuration; }
            set { SetProperty(ref _C2TrapSeperationDuration, value); }
        }

        /// <summary>
        /// The name is spelled Atmopshere. Bindings must use this exact spelling, because
        /// SetProperty reports changes under the property name.
        /// </summary>
        public double Atmopshere
        {
            get => _Atmopshere;
            set => SetProperty(ref _Atmopshere, value);
        }
        public double C2TrapTransferDuration
        {
            get => _C2TrapTransferDuration;
            set => SetProperty(ref _C2TrapTransferDuration, value);
        }
        public double C2ColumnTrappingTemperature
        {
            get => _C2ColumnTrappingTemperature;
            set => SetProperty(ref _C2ColumnTrappingTemperature, value);
        }

        public double C2ColumnPreheatDuration
        {
            get => _C2ColumnPreheatDuration;
            set => SetProperty(ref _C2ColumnPreheatDuration, value);
        }

        public double C2ColumnInjectionTemperature
        {
            get => _C2ColumnInjectionTemperature;
            set => SetProperty(ref _C2ColumnInjectionTemperature, value);
        }

        public double C2ColumnBakeOutTemperature
        {
            get => _C2ColumnBakeOutTemperature;
            set => SetProperty(ref _C2ColumnBakeOutTemperature, value);
        }

        /// <summary>
        /// Held as a double, unlike MixingOvenPercentage, which is an int.
        /// </summary>
        public double C2ColumnRampPercentage
        {
            get => _C2ColumnRampPercentage;
            set => SetProperty(ref _C2ColumnRampPercentage, value);
        }

        /// <summary>
        /// All five BulkHead1 values default to 150.0 in SetDefaultValues.
        /// </summary>
        public double BulkHead1BakeOutTemperature
        {
            get => _Bulk1_Bake_Temp;
            set => SetProperty(ref _Bulk1_Bake_Temp, value);
        }

        public double BulkHead1DesorbTemperature
        {
            get => _Bulk1_Desorb_Temp;
            set => SetProperty(ref _Bulk1_Desorb_Temp, value);
        }

        /// <summary>
        /// Reads and writes its own field, separate from BulkHead1PreheatTemperature, so the two
        /// preheat values can differ.
        /// </summary>
        public double BulkHead1M2PreheatTemperature
        {
            get => _BulkHead1M2PreheatTemperature;
            set => SetProperty(ref _BulkHead1M2PreheatTemperature, value);
        }

        public double BulkHead1PreheatTemperature
        {
            get => _BulkHead1PreheatTemperature;
            set => SetProperty(ref _BulkHead1PreheatTemperature, value);
        }

        public double BulkHead1TrappingTemperature
        {
            get => _Bulk1_Trap_temp;
            set => SetProperty(ref _Bulk1_Trap_temp, value);
        }

        public double BulkHead2BakeOutTemperature
        {
            get => _Bulk2_Bake_Temp;
            set => SetProperty(ref _Bulk2_Bake_Temp, value);
        }

        public double BulkHead2DesorbTemperature
        {
            get => _Bulk2_Desorb_Temp;
            set => SetProperty(ref _Bulk2_Desorb_Temp, value);
        }

        public double BulkHead2M2InjectTemperature
        {
            get => _BulkHead2M2InjectTemperature;
            set => SetProperty(ref _BulkHead2M2InjectTemperature, value);
        }

        public double BulkHead2TrappingTemperature
        {
            get => _Bulk2_Trap_Temp;
            set => SetProperty(ref _Bulk2_Trap_Temp, value);
        }

        /// <summary>
        /// Backed by the CSTD fields. The defaults of 10.0 for pre-flush and 60.0 for trapping flow
        /// match those of the internal standard, sample and flush settings.
        /// </summary>
        public double CalStdPreflushDuration
        {
            get => _CSTD_PreflushTime;
            set => SetProperty(ref _CSTD_PreflushTime, value);
        }

        public double CalStdTrappingFlowRate
        {
            get => _CSTD_TrapFlowRate;
            set => SetProperty(ref _CSTD_TrapFlowRate, value);
        }

        /// <summary>
        /// The Flush properties read and write the SP fields.
        /// </summary>
        public double FlushPreFlushDuration
        {
            get => _SP_PreFlushTime;
            set => SetProperty(ref _SP_PreFlushTime, value);
        }

        public double FlushTrappingFlowRate
        {
            get => _SP_TrapFlowRate;
            set => SetProperty(ref _SP_TrapFlowRate, value);
        }

        public double FlushVolume
        {
            get => _SP_Volume;
            set => SetProperty(ref _SP_Volume, value);
        }

        /// <summary>
        /// SetDefaultValues sets this to GCReadyWaitOption.Step14.
        /// </summary>
        public GCReadyWaitOption GCReadyWaitOption
        {
            get => _GCReadyWaitOption;
            set => SetProperty(ref _GCReadyWaitOption, value);
        }

        public double GCTransferLineTemperature
        {
            get => _GCTransferLine_Temp;
            set => SetProperty(ref _GCTransferLine_Temp, value);
        }

        /// <summary>
        /// Backed by _TC_Gripper; its wait flag is IsWaitForGripperEnabled.
        /// </summary>
        public double GripperTemperature
        {
            get => _TC_Gripper;
            set => SetProperty(ref _TC_Gripper, value);
        }

        public double InjectionDuration
        {
            get => _InjectionDuration;
            set => SetProperty(ref _InjectionDuration, value);
        }

        /// <summary>
        /// Defaults to 7.0.
        /// </summary>
        public double InstrumentVolume
        {
            get => _InstrumentVolume;
            set => SetProperty(ref _InstrumentVolume, value);
        }

        public double IntStdPreflushDuration
        {
            get => _ISTD_PreflushTime;
            set => SetProperty(ref _ISTD_PreflushTime, value);
        }

        public double IntStdTrappingFlowRate
        {
            get => _ISTD_TrapFlowRate;
            set => SetProperty(ref _ISTD_TrapFlowRate, value);
        }

        /// <summary>
        /// Reads and writes _IsStep19Enabled and defaults to true.
        /// </summary>
        public bool IsASPreFlushEnabled
        {
            get => _IsStep19Enabled;
            set => SetProperty(ref _IsStep19Enabled, value);
        }

        /// <summary>
        /// Backed by _CryoFree. Its default is false, which equals the field on a new instance, so
        /// applying defaults reports no change for it.
        /// </summary>
        public bool IsDowCryoFree
        {
            get => _CryoFree;
            set => SetProperty(ref _CryoFree, value);
        }

        /// <summary>
        /// This flag, the post-injection-delay split valve flag, the pulse vacuum bake-out flag and
        /// the two-stage bake-out flag below are not assigned by SetDefaultValues.
        /// </summary>
        public bool IsExtendedGCSplitValveEnabled
        {
            get => _ExtendedGCSPlitValve;
            set => SetProperty(ref _ExtendedGCSPlitValve, value);
        }

        public bool IsPostInjectionDelayGCSplitValveEnabled
        {
            get => _PostInjectionDelayGCSplitValve;
            set => SetProperty(ref _PostInjectionDelayGCSplitValve, value);
        }

        public bool IsPresCompCalcEnabled
        {
            get => _Use_Pres_Comp;
            set => SetProperty(ref _Use_Pres_Comp, value);
        }

        public bool IsPulseVacuumBakeOutEnabled
        {
            get => _IsVacuumBakeOutEnabled;
            set => SetProperty(ref _IsVacuumBakeOutEnabled, value);
        }

        public bool IsSampleHeated
        {
            get => _IsHeated;
            set => SetProperty(ref _IsHeated, value);
        }

        public bool IsTwoStageBakeOutEnabled
        {
            get => _IsTwoStageBakeOutEnabled;
            set => SetProperty(ref _IsTwoStageBakeOutEnabled, value);
        }

        public bool IsWaitForGripperEnabled
        {
            get => _TC_Gripper_IsEnabled;
            set => SetProperty(ref _TC_Gripper_IsEnabled, value);
        }

        /// <summary>
        /// Backed by _TC_LoopHeater_IsEnabled, so the loop valve block wait flag and the loop
        /// heater enable field are the same stored value.
        /// </summary>
        public bool IsWaitForLoopValveBlockEnabled
        {
            get => _TC_LoopHeater_IsEnabled;
            set => SetProperty(ref _TC_LoopHeater_IsEnabled, value);
        }

        public bool IsWaitForOvenEnabled
        {
            get => _TC_Oven_IsEnabled;
            set => SetProperty(ref _TC_Oven_IsEnabled, value);
        }

        public bool IsWaitForTransferLineEnabled
        {
            get => _TC_TransferLine_IsEnabled;
            set => SetProperty(ref _TC_TransferLine_IsEnabled, value);
        }

        public bool IsWaitForTransferLineTo7200Enabled
        {
            get => _TC_LineToGC7200_IsEnabled;
            set => SetProperty(ref _TC_LineToGC7200_IsEnabled, value);
        }

        public bool IsWaitJunctionBlockEnabled
        {
            get => _TC_LineJuncBlk_IsEnabled;
            set => SetProperty(ref _TC_LineJuncBlk_IsEnabled, value);
        }

        /// <summary>
        /// Backed by _TC_LineJuncBlk. Its default of 0.0 comes with IsWaitJunctionBlockEnabled set
        /// to false.
        /// </summary>
        public double JunctionBlockTemperature
        {
            get => _TC_LineJuncBlk;
            set => SetProperty(ref _TC_LineJuncBlk, value);
        }

        public double LargeSampleFlushVolume
        {
            get => _LargeSampleFlushVolume;
            set => SetProperty(ref _LargeSampleFlushVolume, value);
        }

        /// <summary>
        /// Backed by _TC_LoopHeater; it defaults to 140.0 with its wait flag on.
        /// </summary>
        public double LoopValveBlockTemperature
        {
            get => _TC_LoopHeater;
            set => SetProperty(ref _TC_LoopHeater, value);
        }

        public double M1CoolPurgeVolume
        {
            get => _M1CoolPurgeVolume;
            set => SetProperty(ref _M1CoolPurgeVolume, value);
        }

        public double M1PreheatHoldDuration
        {
            get => _M1PreheatHoldDuration;
            set => SetProperty(ref _M1PreheatHoldDuration, value);
        }

        public double M1MidRampTemperature
        {
            get => _M1MidRampTemperature;
            set => SetProperty(ref _M1MidRampTemperature, value);
        }

        public double M1M2TrappingFlowRate
        {
            get => _M1M2_TrapFlowRate;
            set => SetProperty(ref _M1M2_TrapFlowRate, value);
        }

        public double M1M2Volume
        {
            get => _M1M2_Volume;
            set => SetProperty(ref _M1M2_Volume, value);
        }

        public double M2BakeOutDuration
        {
            get => _M2BakeOutDuration;
            set => SetProperty(ref _M2BakeOutDuration, value);
        }

        /// <summary>
        /// An int property, so assigning a double to it needs an explicit cast.
        /// </summary>
        public int MixingOvenPercentage
        {
            get => _MixingOvenPercentage;
            set => SetProperty(ref _MixingOvenPercentage, value);
        }

        public double MixingOvenTemperature
        {
            get => _MixingOvenTemperature;
            set => SetProperty(ref _MixingOvenTemperature, value);
        }

        /// <summary>
        /// Backed by _Sample_PreheatTime and defaults to 0.
        /// </summary>
        public double OvenPreheatDuration
        {
            get => _Sample_PreheatTime;
            set => SetProperty(ref _Sample_PreheatTime, value);
        }

        public double OvenTemperature
        {
            get => _TC_Oven;
            set => SetProperty(ref _TC_Oven, value);
        }

        public double PostInjectDelayDuration
        {
            get => _PostInjectDelayDuration;
            set => SetProperty(ref _PostInjectDelayDuration, value);
        }

        /// <summary>
        /// Has no default in SetDefaultValues.
        /// </summary>
        public double PreM1GasFlushDuration
        {
            get => _PreM1GasFlushDuration;
            set => SetProperty(ref _PreM1GasFlushDuration, value);
        }

        /// <summary>
        /// The attempt count is stored as a double and defaults to 3.0.
        /// </summary>
        public double PulseEvacAttempts
        {
            get => _PulseEvacAttempts;
            set => SetProperty(ref _PulseEvacAttempts, value);
        }

        /// <summary>
        /// Neither this cut-off nor PulseEvacReservoirCutOff gets a default in SetDefaultValues.
        /// </summary>
        public double PulseEvacInletCutOff
        {
            get => _PulseEvacInletCutOff;
            set => SetProperty(ref _PulseEvacInletCutOff, value);
        }

        public double PulseEvacReservoir
        {
            get => _PulseEvacReservoir;
            set => SetProperty(ref _PulseEvacReservoir, value);
        }

        public double PulseEvacReservoirCutOff
        {
            get => _PulseEvacReservoirCutOff;
            set => SetProperty(ref _PulseEvacReservoirCutOff, value);
        }

        public double PulseEvacReservoirDiff
        {
            get => _PulseEvacReservoirDiff;
            set => SetProperty(ref _PulseEvacReservoirDiff, value);
        }

        public PulseEvacMode PulseEvacType
        {
            get => _PulseEvacType;
            set => SetProperty(ref _PulseEvacType, value);
        }

        public double PulseEvacVolumeCutOff
        {
            get => _PulseEvacVolumeCutOff;
            set => SetProperty(ref _PulseEvacVolumeCutOff, value);
        }

        /// <summary>
        /// Each RAS unit defaults to 0.0 for sample temperature and 80.0 for valve and transfer
        /// line temperature.
        /// </summary>
        public double RAS1SampleTemperature
        {
            get => _AS1_SAMPTEMP_SET;
            set => SetProperty(ref _AS1_SAMPTEMP_SET, value);
        }

        public double RAS1TransferLineTemperature
        {
            get => _AS1_XFERTEMP_SET;
            set => SetProperty(ref _AS1_XFERTEMP_SET, value);
        }

        public double RAS1ValveTemperature
        {
            get => _AS1_VLVTEMP_SET;
            set => SetProperty(ref _AS1_VLVTEMP_SET, value);
        }

        public double RAS2SampleTemperature
        {
            get => _AS2_SAMPTEMP_SET;
            set => SetProperty(ref _AS2_SAMPTEMP_SET, value);
        }

        public double RAS2TransferLineTemperature
        {
            get => _AS2_XFERTEMP_SET;
            set => SetProperty(ref _AS2_XFERTEMP_SET, value);
        }

        public double RAS2ValveTemperature
        {
            get => _AS2_VLVTEMP_SET;
            set => SetProperty(ref _AS2_VLVTEMP_SET, value);
        }

        public double RAS3SampleTemperature
        {
            get => _AS3_SAMPTEMP_SET;
            set => SetProperty(ref _AS3_SAMPTEMP_SET, value);
        }

        public double RAS3TransferLineTemperature
        {
            get => _AS3_XFERTEMP_SET;
            set => SetProperty(ref _AS3_XFERTEMP_SET, value);
        }

        public double RAS3ValveTemperature
        {
            get => _AS3_VLVTEMP_SET;
            set => SetProperty(ref _AS3_VLVTEMP_SET, value);
        }

        public double RotaryValveBlockBakeOutTemperature
        {
            get => _RotaryValveBlockBakeOutTemperature;
            set => SetProperty(ref _RotaryValveBlockBakeOutTemperature, value);
        }
        public double RotaryValveBlockM1M2Temperature
        {
            get => _RotaryValveBlockM1M2Temperature;
            set => SetProperty(ref _RotaryValveBlockM1M2Temperature, value);
        }

        public double RotaryValveBlockM1PreheatTemperature
        {
            get => _RotaryValveBlockM1PreheatTemperature;
            set => SetProperty(ref _RotaryValveBlockM1PreheatTemperature, value);
        }

        public double RotaryValveBlockM2PreheatTemperature
        {
            get => _RotaryValveBlockM2PreheatTemperature;
            set => SetProperty(ref _RotaryValveBlockM2PreheatTemperature, value);
        }

        /// <summary>
        /// Backed by _Mpos_temp.
        /// </summary>
        public double RotaryValveBlockTemperature
        {
            get => _Mpos_temp;
            set => SetProperty(ref _Mpos_temp, value);
        }

        public double SamplePreflushDuration
        {
            get => _Sample_PreflushTime;
            set => SetProperty(ref _Sample_PreflushTime, value);
        }

        /// <summary>
        /// Backed by _SampleInlet_Temp and defaults to 0.0.
        /// </summary>
        public double SampleTransferLineTemperature
        {
            get => _SampleInlet_Temp;
            set => SetProperty(ref _SampleInlet_Temp, value);
        }

        public double SampleTrappingFlowRate
        {
            get => _Sample_TrapFlowRate;
            set => SetProperty(ref _Sample_TrapFlowRate, value);
        }

        public double SmallSampleFlushVolume
        {
            get => _SmallSampleFlushVolume;
            set => SetProperty(ref _SmallSampleFlushVolume, value);
        }

        /// <summary>
        /// Neither StageTwo value is assigned by SetDefaultValues, so both start at 0 on a new
        /// instance.
        /// </summary>
        public double StageTwoBakeOutDuration
        {
            get => _StageTwoBakeOutDuration;
            set => SetProperty(ref _StageTwoBakeOutDuration, value);
        }

        public double StageTwoBakeOutTemperature
        {
            get => _StageTwoBakeOutTemperature;
            set => SetProperty(ref _StageTwoBakeOutTemperature, value);
        }

        /// <summary>
        /// SetDefaultValues sets only the Aux1 and Aux2 enable flags, both to false. These
        /// temperature values keep whatever they held.
        /// </summary>
        public double TCAux1
        {
            get => _TC_Aux1;
            set => SetProperty(ref _TC_Aux1, value);
        }

        public bool TCAux1IsEnabled
        {
            get => _TC_Aux1_IsEnabled;
            set => SetProperty(ref _TC_Aux1_IsEnabled, value);
        }

        public double TCAux2
        {
            get => _TC_Aux2;
            set => SetProperty(ref _TC_Aux2, value);
        }

        public bool TCAux2IsEnabled
        {
            get => _TC_Aux2_IsEnabled;
            set => SetProperty(ref _TC_Aux2_IsEnabled, value);
        }

        public double TransferLineTemperature
        {
            get => _TC_TransferLine;
            set => SetProperty(ref _TC_TransferLine, value);
        }

        public double TransferLineTo7200Temperature
        {
            get => _TC_LineToGC7200;
            set => SetProperty(ref _TC_LineToGC7200, value);
        }

        /// <summary>
        /// The Trap1 properties read and write the mod1 fields.
        /// </summary>
        public double Trap1BakeOutTemperature
        {
            get => _mod1_bake_temp;
            set => SetProperty(ref _mod1_bake_temp, value);
        }

        public double Trap1DesorbTemperature
        {
            get => _mod1_desorb_temp;
            set => SetProperty(ref _mod1_desorb_temp, value);
        }

        public double Trap1PreheatTemperature
        {
            get => _mod1_preheat_temp;
            set => SetProperty(ref _mod1_preheat_temp, value);
        }

        public double Trap1TrappingTemperature
        {
            get => _mod1_trap_temp;
            set => SetProperty(ref _mod1_trap_temp, value);
        }

        public double Trap2BakeOutTemperature
        {
            get => _mod2_bake_temp;
            set => SetProperty(ref _mod2_bake_temp, value);
        }

        public double Trap2DesorbTemperature
        {
            get => _mod2_desorb_temp;
            set => SetProperty(ref _mod2_desorb_temp, value);
        }

        /// <summary>
        /// Backed by _M2Temp_M1M2 and defaults to 35.0, the same as Trap2TrappingTemperature.
        /// </summary>
        public double Trap2M1M2Temperature
        {
            get => _M2Temp_M1M2;
            set => SetProperty(ref _M2Temp_M1M2, value);
        }

        /// <summary>
        /// Defaults to 1.5, while Trap2PreheatDuration below gets no default.
        /// </summary>
        public double Trap2M2M3Duration
        {
            get => _Trap2M2M3Duration;
            set => SetProperty(ref _Trap2M2M3Duration, value);
        }

        public double Trap2PreheatDuration
        {
            get => _Trap2PreheatDuration;
            set => SetProperty(ref _Trap2PreheatDuration, value);
        }

        public double Trap2PreheatTemperature
        {
            get => _mod2_preheat_temp;
            set => SetProperty(ref _mod2_preheat_temp, value);
        }

        public double Trap2TrappingTemperature
        {
            get => _mod2_trap_temp;
            set => SetProperty(ref _mod2_trap_temp, value);
        }


        /// <summary>
        /// These four C2 temperatures are the last values SetDefaultValues assigns.
        /// </summary>
        public double C2BakeOutTemperature
        {
            get => _C2BakeOutTemperature;
            set => SetProperty(ref _C2BakeOutTemperature, value);
        }

        public double C2DesorbTemperature
        {
            get => _C2DesorbTemperature;
            set => SetProperty(ref _C2DesorbTemperature, value);
        }

        public double C2PreheatTemperature
        {
            get => _C2PreheatTemperature;
            set => SetProperty(ref _C2PreheatTemperature, value);
        }

        public double C2TrappingTemperature
        {
            get => _C2TrappingTemperature;
            set => SetProperty(ref _C2TrappingTemperature, value);
        }


        /// <summary>
        /// Writes defaults through the public setters, so each one that differs from the current
        /// value raises PropertyChanged. On a new instance, GripperTemperature = 140.0 reports a
        /// change while SampleTransferLineTemperature = 0.0 reports none. Left unassigned are
        /// Atmopshere, IsM2FlushEnabled, the C2 column, transfer and separation values,
        /// StageThreeBakeOutDuration, the StageTwo values, MixingOvenPercentage,
        /// PreM1GasFlushDuration, PulseEvacType and its two cut-offs, TCAux1, TCAux2,
        /// Trap2PreheatDuration, and the split-valve, pulse-vacuum and two-stage bake-out flags. On
        /// a loaded model, those keep their loaded values.
        /// </summary>
        public void SetDefaultValues()
        {
            // Modules =========
            Trap1TrappingTemperature = 35.0;
            // The Trap1 defaults rise stage by stage: trapping 35.0, preheat 90.0, desorb 140.0,
            // bake-out 160.0.
            Trap1PreheatTemperature = 90.0;
            Trap1DesorbTemperature = 140.0;
            Trap1BakeOutTemperature = 160.0;

            // Every bulkhead and rotary valve block stage default below is 150.0.
            BulkHead1TrappingTemperature = 150.0;
            BulkHead1PreheatTemperature = 150.0;
            BulkHead1DesorbTemperature = 150.0;
            BulkHead1M2PreheatTemperature = 150.0;
            BulkHead1BakeOutTemperature = 150.0;

            // Trap2 holds 35.0 for both trapping and the M1M2 step, then 160.0, 170.0 and 180.0
            // for preheat, desorb and bake-out.
            Trap2TrappingTemperature = 35.0;
            Trap2M1M2Temperature = 35.0;
            Trap2PreheatTemperature = 160.0;
            Trap2DesorbTemperature = 170.0;
            Trap2BakeOutTemperature = 180.0;

            BulkHead2TrappingTemperature = 150.0;
            BulkHead2DesorbTemperature = 150.0;
            BulkHead2M2InjectTemperature = 150.0;
            BulkHead2BakeOutTemperature = 150.0;

            RotaryValveBlockTemperature = 150.0;
            RotaryValveBlockM1PreheatTemperature = 150.0;
            RotaryValveBlockM1M2Temperature = 150.0;
            RotaryValveBlockM2PreheatTemperature = 150.0;
            RotaryValveBlockBakeOutTemperature = 150.0;

            // Temperatures ========
            SampleTransferLineTemperature = 0.0;

            // Each zone defaulted to 140.0 below has its wait flag set to true. The junction block
            // and oven zones, defaulted to 0.0, have theirs set to false.
            GCTransferLineTemperature = 140.0;
            GripperTemperature = 140.0;
            IsWaitForGripperEnabled = true;

            JunctionBlockTemperature = 0.0;
            IsWaitJunctionBlockEnabled = false;

            TransferLineTo7200Temperature = 140.0;
            IsWaitForTransferLineTo7200Enabled = true;

            LoopValveBlockTemperature = 140.0;
            IsWaitForLoopValveBlockEnabled = true;

            OvenTemperature = 0.0;
            // Shares the 0.0 default but has no wait flag of its own.
            MixingOvenTemperature = 0.0;
            IsWaitForOvenEnabled = false;

            TransferLineTemperature = 140.0;
            IsWaitForTransferLineEnabled = true;

            RAS1SampleTemperature = 0.0;
            RAS1ValveTemperature = 80.0;
            RAS1TransferLineTemperature = 80.0;
            RAS2SampleTemperature = 0.0;
            RAS2ValveTemperature = 80.0;
            RAS2TransferLineTemperature = 80.0;
            RAS3SampleTemperature = 0.0;
            RAS3ValveTemperature = 80.0;
            RAS3TransferLineTemperature = 80.0;

            //Method Specific ======
            M1CoolPurgeVolume = 15.0;
            // The flow-rate defaults are 60.0 for calibration standard, internal standard, sample
            // and flush trapping, and 10.0 for M1M2 trapping.
            M2BakeOutDuration = 10.0;
            IsDowCryoFree = false;
            CalStdPreflushDuration = 10.0;
            CalStdTrappingFlowRate = 60.0;
            InstrumentVolume = 7.0;
            IsSampleHeated = false;
            IntStdPreflushDuration = 10.0;
            IntStdTrappingFlowRate = 60.0;
            M1M2TrappingFlowRate = 10.0;
            M1M2Volume = 50.0;
            InjectionDuration = 3.0;
            PulseEvacAttempts = 3.0;
            PulseEvacReservoir = 1.5;
            PulseEvacReservoirDiff = 1.0;
            // The integer literal 501 converts implicitly to the double 501.0.
            PulseEvacVolumeCutOff = 501;
            SamplePreflushDuration = 10.0;
            // The int literal 0 converts to 0.0. On a new instance this equals the field, so no
            // change is reported.
            OvenPreheatDuration = 0;
            SampleTrappingFlowRate = 60.0;
            FlushPreFlushDuration = 10.0;
            FlushTrappingFlowRate = 60.0;
            FlushVolume = 75.0;
            IsPresCompCalcEnabled = false;
            PostInjectDelayDuration = 30.0;
            // Of the two option-typed settings, only this one gets a default here.
            GCReadyWaitOption = GCReadyWaitOption.Step14;
            Trap2M2M3Duration = 1.5;
            IsASPreFlushEnabled = true;

            LargeSampleFlushVolume = 30.0;
            SmallSampleFlushVolume = 100.0;

            TCAux1IsEnabled = false;
            TCAux2IsEnabled = false;

            // The integer literals 0 and 30 convert to double, as do the C2 values that follow.
            M1PreheatHoldDuration = 0;
            M1MidRampTemperature = 30;

            // C2
            C2TrappingTemperature = 50;
            // The C2 defaults are trapping 50.0, preheat 140.0, desorb 230.0 and bake-out 220.0.
            C2PreheatTemperature = 140;
            C2DesorbTemperature = 230;
            C2BakeOutTemperature = 220;
        }

        /// <summary>
        /// MemberwiseClone copies every instance field directly and runs no setters, so cloning
        /// raises no PropertyChanged. A setter called on the clone writes only the clone's field.
        /// The copy includes the event field inherited from BindableBase, so handlers attached to
        /// the original at clone time are also attached to the clone.
        /// </summary>
        public C2MethodModel ShallowClone()
        {
            // The cast is needed because MemberwiseClone returns object. It always succeeds, since
            // the copy has the runtime type of this instance.
            return (C2MethodModel)MemberwiseClone();
        }
    }
}

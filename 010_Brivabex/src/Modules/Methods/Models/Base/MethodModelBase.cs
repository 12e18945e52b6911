/*
 * Holds the editable settings of one method as a flat set of bindable values: temperatures, flow
 * rates, durations, volumes, wait and enable flags, and two enum choices, grouped into regions
 * named after tabs. Every property is a getter over a private backing field and a setter that goes
 * through Prism's SetProperty. SetProperty stores the value and raises PropertyChanged only when
 * the new value differs from the stored one. No property reads, derives or validates another, so
 * the fields are the only state and setters can be called in any order. The class is abstract, so
 * it is used through derived classes, which inherit all of these values and their change
 * notification.
 */
using Prism.Mvvm;
using System;
using System.Linq;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Methods.Models.Base
{
    /// <summary>
    /// Declares no abstract members, so a derived class adds nothing to get a working model. Until
    /// set, each field holds its default: 0 for the doubles and the int, false for the bools, and
    /// the zero value of each enum.
    /// </summary>
    public abstract class MethodModelBase : BindableBase
    {
        #region Atmospheric Pressure Tab

        /// <summary>
        /// Backing field names often differ from their property names. SetProperty takes the caller
        /// member name, so PropertyChanged is raised with the property name, here Atmopshere.
        /// Bindings and listeners must use property names, not field names.
        /// </summary>
        private double _Atmopshere;
        public double Atmopshere
        {
            get { return _Atmopshere; }
            // SetProperty compares the old and new values with the default equality comparer.
            // Assigning 101.3 twice in a row raises PropertyChanged only for the first assignment.
            // No range is checked, so negative values are stored as given.
            set { SetProperty(ref _Atmopshere, value); }
        }

        #endregion



        #region Module Temperature Tab



        /// <summary>
        /// The matching wait flag is IsWaitForOvenEnabled, further down, in its own field. Toggling
        /// that flag leaves this set point unchanged, and changing this value leaves the flag
        /// unchanged.
        /// </summary>
        private double _TC_Oven;

        public double OvenTemperature
        {
            get { return _TC_Oven; }
            set { SetProperty(ref _TC_Oven, value); }
        }
        /// <summary>
        /// Among the shown properties it has no wait flag of its own. It is separate from
        /// MixingOvenPercentage in the Final region, which is an int rather than a double.
        /// </summary>
        private double _MixingOvenTemperature;
        public double MixingOvenTemperature
        {
            get { return _MixingOvenTemperature; }
            set { SetProperty(ref _MixingOvenTemperature, value); }
        }

        /// <summary>
        /// Paired with IsWaitJunctionBlockEnabled. Neither property reads or updates the other.
        /// </summary>
        private double _TC_LineJuncBlk;

        public double JunctionBlockTemperature
        {
            get { return _TC_LineJuncBlk; }
            set { SetProperty(ref _TC_LineJuncBlk, value); }
        }

        /// <summary>
        /// Paired with IsWaitForLoopValveBlockEnabled. Setting this temperature does not turn that
        /// wait on.
        /// </summary>
        private double _TC_LoopHeater;

        public double LoopValveBlockTemperature
        {
            get { return _TC_LoopHeater; }
            set { SetProperty(ref _TC_LoopHeater, value); }
        }
        

        /// <summary>
        /// This transfer line and the one below have separate wait flags,
        /// IsWaitForTransferLineEnabled and IsWaitForTransferLineTo7200Enabled. Both are also
        /// separate from SampleTransferLineTemperature, GCTransferLineTemperature and the RAS
        /// transfer-line values, which each have their own field.
        /// </summary>
        private double _TC_TransferLine;

        public double TransferLineTemperature
        {
            get { return _TC_TransferLine; }
            set { SetProperty(ref _TC_TransferLine, value); }
        }

        private double _TC_LineToGC7200;

        public double TransferLineTo7200Temperature
        {
            get { return _TC_LineToGC7200; }
            set { SetProperty(ref _TC_LineToGC7200, value); }
        }

        #endregion
        #region RAS Tab


        /// <summary>
        /// The three RAS groups repeat the same three set points per unit (sample, transfer line
        /// and valve), each in its own field. Copying settings from RAS1 to RAS2 therefore takes
        /// three separate assignments, each raising its own notification.
        /// </summary>
        private double _AS1_SAMPTEMP_SET;

        public double RAS1SampleTemperature
        {
            get { return _AS1_SAMPTEMP_SET; }
            set { SetProperty(ref _AS1_SAMPTEMP_SET, value); }
        }

        private double _AS1_XFERTEMP_SET;

        public double RAS1TransferLineTemperature
        {
            get { return _AS1_XFERTEMP_SET; }
            set { SetProperty(ref _AS1_XFERTEMP_SET, value); }
        }

        private double _AS1_VLVTEMP_SET;

        public double RAS1ValveTemperature
        {
            get { return _AS1_VLVTEMP_SET; }
            set { SetProperty(ref _AS1_VLVTEMP_SET, value); }
        }

        private double _AS2_SAMPTEMP_SET;

        public double RAS2SampleTemperature
        {
            get { return _AS2_SAMPTEMP_SET; }
            set { SetProperty(ref _AS2_SAMPTEMP_SET, value); }
        }

        private double _AS2_XFERTEMP_SET;


        public double RAS2TransferLineTemperature
        {
            get { return _AS2_XFERTEMP_SET; }
            set { SetProperty(ref _AS2_XFERTEMP_SET, value); }
        }

        private double _AS2_VLVTEMP_SET;

        public double RAS2ValveTemperature
        {
            get { return _AS2_VLVTEMP_SET; }
            set { SetProperty(ref _AS2_VLVTEMP_SET, value); }
        }

        private double _AS3_SAMPTEMP_SET;
        public double RAS3SampleTemperature
        {
            get { return _AS3_SAMPTEMP_SET; }
            set { SetProperty(ref _AS3_SAMPTEMP_SET, value); }
        }

        private double _AS3_XFERTEMP_SET;

        public double RAS3TransferLineTemperature
        {
            get { return _AS3_XFERTEMP_SET; }
            set { SetProperty(ref _AS3_XFERTEMP_SET, value); }
        }

        private double _AS3_VLVTEMP_SET;

        public double RAS3ValveTemperature
        {
            get { return _AS3_VLVTEMP_SET; }
            set { SetProperty(ref _AS3_VLVTEMP_SET, value); }
        }

        /// <summary>
        /// The rotary valve block temperature and the bake-out temperature below are independent
        /// fields. Setting one never changes the other.
        /// </summary>
        private double _Mpos_temp;

        public double RotaryValveBlockTemperature
        {
            get { return _Mpos_temp; }
            set { SetProperty(ref _Mpos_temp, value); }
        }

        private double _RotaryValveBlockBakeOutTemperature;

        public double RotaryValveBlockBakeOutTemperature
        {
            get { return _RotaryValveBlockBakeOutTemperature; }
            set { SetProperty(ref _RotaryValveBlockBakeOutTemperature, value); }
        }
        #endregion

        #region CYRO TAB

        /// <summary>
        /// The only value in the cryo region. It starts as false on a new instance and stays so
        /// until assigned.
        /// </summary>
        private bool _CryoFree;
        public bool IsDowCryoFree
        {
            get { return _CryoFree; }
            set { SetProperty(ref _CryoFree, value); }
        }



        #endregion

        #region Bulk Heads

        /// <summary>
        /// Each bulk head carries three temperatures: trapping, desorb and bake-out. No ordering
        /// between them is enforced, so a desorb value below the trapping value is stored as is.
        /// </summary>
        private double _Bulk1_Trap_temp;

        public double BulkHead1TrappingTemperature
        {
            get { return _Bulk1_Trap_temp; }
            set { SetProperty(ref _Bulk1_Trap_temp, value); }
        }

        private double _Bulk1_Desorb_Temp;

        public double BulkHead1DesorbTemperature
        {
            get { return _Bulk1_Desorb_Temp; }
            set { SetProperty(ref _Bulk1_Desorb_Temp, value); }
        }

        private double _Bulk1_Bake_Temp;

        public double BulkHead1BakeOutTemperature
        {
            get { return _Bulk1_Bake_Temp; }
            set { SetProperty(ref _Bulk1_Bake_Temp, value); }
        }

        private double _Bulk2_Trap_Temp;

        public double BulkHead2TrappingTemperature
        {
            get { return _Bulk2_Trap_Temp; }
            set { SetProperty(ref _Bulk2_Trap_Temp, value); }
        }

        private double _Bulk2_Desorb_Temp;

        public double BulkHead2DesorbTemperature
        {
            get { return _Bulk2_Desorb_Temp; }
            set { SetProperty(ref _Bulk2_Desorb_Temp, value); }
        }

        private double _Bulk2_Bake_Temp;

        public double BulkHead2BakeOutTemperature
        {
            get { return _Bulk2_Bake_Temp; }
            set { SetProperty(ref _Bulk2_Bake_Temp, value); }
        }

        #endregion

        #region Tab - Sample Pre. T. Wait/PreFocus

        /// <summary>
        /// The wait flag IsWaitForGripperEnabled is stored separately from this value.
        /// </summary>
        private double _TC_Gripper;

        public double GripperTemperature
        {
            get { return _TC_Gripper; }
            set { SetProperty(ref _TC_Gripper, value); }
        }

        /// <summary>
        /// All wait flags in this region default to false, so a fresh model waits on none of the
        /// zones until each flag is set. Each flag raises only its own PropertyChanged, and none is
        /// derived from its temperature.
        /// </summary>
        private bool _TC_Gripper_IsEnabled;

        public bool IsWaitForGripperEnabled
        {
            get { return _TC_Gripper_IsEnabled; }
            set { SetProperty(ref _TC_Gripper_IsEnabled, value); }
        }

        private bool _TC_LoopHeater_IsEnabled;

        public bool IsWaitForLoopValveBlockEnabled
        {
            get { return _TC_LoopHeater_IsEnabled; }
            set { SetProperty(ref _TC_LoopHeater_IsEnabled, value); }
        }

        private bool _TC_LineJuncBlk_IsEnabled;
        public bool IsWaitJunctionBlockEnabled
        {
            get { return _TC_LineJuncBlk_IsEnabled; }
            set { SetProperty(ref _TC_LineJuncBlk_IsEnabled, value); }
        }

        private bool _TC_Oven_IsEnabled;

        public bool IsWaitForOvenEnabled
        {
            get { return _TC_Oven_IsEnabled; }
            set { SetProperty(ref _TC_Oven_IsEnabled, value); }
        }



        private bool _TC_LineToGC7200_IsEnabled;
        public bool IsWaitForTransferLineTo7200Enabled
        {
            get { return _TC_LineToGC7200_IsEnabled; }
            set { SetProperty(ref _TC_LineToGC7200_IsEnabled, value); }
        }

        private bool _TC_TransferLine_IsEnabled;

        public bool IsWaitForTransferLineEnabled
        {
            get { return _TC_TransferLine_IsEnabled; }
            set { SetProperty(ref _TC_TransferLine_IsEnabled, value); }
        }



        /// <summary>
        /// TCAux1 and TCAux2 each pair a value with an enable flag, the same pattern as the named
        /// zones. When its flag is false, the value is still kept and can still be read.
        /// </summary>
        private double _TCAux1;

        public double TCAux1
        {
            get { return _TCAux1; }
            set { SetProperty(ref _TCAux1, value); }
        }

        private bool _TC_Aux1IsEnabled;

        public bool TCAux1IsEnabled
        {
            get { return _TC_Aux1IsEnabled; }
            set { SetProperty(ref _TC_Aux1IsEnabled, value); }
        }

        private double _TCAux2;
        public double TCAux2
        {
            get { return _TCAux2; }
            set { SetProperty(ref _TCAux2, value); }
        }

        private bool _TC_Aux2IsEnabled;
        public bool TCAux2IsEnabled
        {
            get { return _TC_Aux2IsEnabled; }
            set { SetProperty(ref _TC_Aux2IsEnabled, value); }
        }

        #endregion
        #region Tab - Step 01 - In from Sample

        /// <summary>
        /// Sample, CalStd and IntStd each get their own trapping flow rate and preflush duration.
        /// OvenPreheatDuration sits among them but has no CalStd or IntStd counterpart.
        /// </summary>
        private double _Sample_TrapFlowRate;

        public double SampleTrappingFlowRate
        {
            get { return _Sample_TrapFlowRate; }
            set { SetProperty(ref _Sample_TrapFlowRate, value); }
        }



        private double _Sample_PreflushTime;

        public double SamplePreflushDuration
        {
            get { return _Sample_PreflushTime; }
            set { SetProperty(ref _Sample_PreflushTime, value); }
        }

        private double _Sample_PreheatTime;

        public double OvenPreheatDuration
        {
            get { return _Sample_PreheatTime; }
            set { SetProperty(ref _Sample_PreheatTime, value); }
        }

        private double _CSTD_TrapFlowRate;

        public double CalStdTrappingFlowRate
        {
            get { return _CSTD_TrapFlowRate; }
            set { SetProperty(ref _CSTD_TrapFlowRate, value); }
        }

        private double _CSTD_PreflushTime;

        public double CalStdPreflushDuration
        {
            get { return _CSTD_PreflushTime; }
            set { SetProperty(ref _CSTD_PreflushTime, value); }
        }
        private double _ISTD_TrapFlowRate;

        public double IntStdTrappingFlowRate
        {
            get { return _ISTD_TrapFlowRate; }
            set { SetProperty(ref _ISTD_TrapFlowRate, value); }
        }

        private double _ISTD_PreflushTime;

        public double IntStdPreflushDuration
        {
            get { return _ISTD_PreflushTime; }
            set { SetProperty(ref _ISTD_PreflushTime, value); }
        }



        /// <summary>
        /// IsSampleHeated is a separate flag. Setting this temperature does not set that flag, and
        /// clearing the flag leaves this value unchanged.
        /// </summary>
        private double _SampleInlet_Temp;

        public double SampleTransferLineTemperature
        {
            get { return _SampleInlet_Temp; }
            set { SetProperty(ref _SampleInlet_Temp, value); }
        }

        private bool _IsHeated;
        public bool IsSampleHeated
        {
            get { return _IsHeated; }
            set { SetProperty(ref _IsHeated, value); }
        }

        #endregion
        #region Tab - Step 04 - Try Mod 1
        /// <summary>
        /// The flush flow rate, pre-flush duration and volume are three independent values. No
        /// check ties the volume to the flow rate or the duration.
        /// </summary>
        private double _SP_TrapFlowRate;

        public double FlushTrappingFlowRate
        {
            get { return _SP_TrapFlowRate; }
            set { SetProperty(ref _SP_TrapFlowRate, value); }
        }



        private double _SP_PreFlushTime;


        public double FlushPreFlushDuration
        {
            get { return _SP_PreFlushTime; }
            set { SetProperty(ref _SP_PreFlushTime, value); }
        }

        private double _SP_Volume;

        public double FlushVolume
        {
            get { return _SP_Volume; }
            set { SetProperty(ref _SP_Volume, value); }
        }



        /// <summary>
        /// Trap1 holds four temperatures: trapping, preheat, desorb and bake-out. As elsewhere, no
        /// order or range between them is enforced.
        /// </summary>
        private double _mod1_trap_temp;
        public double Trap1TrappingTemperature
        {
            get { return _mod1_trap_temp; }
            set { SetProperty(ref _mod1_trap_temp, value); }
        }

        private double _mod1_preheat_temp;

        public double Trap1PreheatTemperature
        {
            get { return _mod1_preheat_temp; }
            set { SetProperty(ref _mod1_preheat_temp, value); }
        }

        private double _mod1_desorb_temp;

        public double Trap1DesorbTemperature
        {
            get { return _mod1_desorb_temp; }
            set { SetProperty(ref _mod1_desorb_temp, value); }
        }

        private double _mod1_bake_temp;
        public double Trap1BakeOutTemperature
        {
            get { return _mod1_bake_temp; }
            set { SetProperty(ref _mod1_bake_temp, value); }
        }

        #endregion
        #region Tab - Step 07 - Add Mod 2
        /// <summary>
        /// The M1M2 volume and flow rate are separate from the flush values above. Changing one
        /// group does not affect the other.
        /// </summary>
        private double _M1M2_Volume;

        public double M1M2Volume
        {
            get { return _M1M2_Volume; }
            set { SetProperty(ref _M1M2_Volume, value); }
        }

        private double _M1M2_TrapFlowRate;

        public double M1M2TrappingFlowRate
        {
            get { return _M1M2_TrapFlowRate; }
            set { SetProperty(ref _M1M2_TrapFlowRate, value); }
        }

        private double _M2Temp_M1M2;

        public double Trap2M1M2Temperature
        {
            get { return _M2Temp_M1M2; }
            set { SetProperty(ref _M2Temp_M1M2, value); }
        }

        /// <summary>
        /// The duration is stored as a plain double. No unit conversion or rounding happens in this
        /// class.
        /// </summary>
        private double _MoreM2M3;

        public double MoreM2M3Duration
        {
            get { return _MoreM2M3; }
            set { SetProperty(ref _MoreM2M3, value); }
        }

        private double _mod2_trap_temp;

        public double Trap2TrappingTemperature
        {
            get { return _mod2_trap_temp; }
            set { SetProperty(ref _mod2_trap_temp, value); }
        }

        private double _mod2_preheat_temp;

        public double Trap2PreheatTemperature
        {
            get { return _mod2_preheat_temp; }
            set { SetProperty(ref _mod2_preheat_temp, value); }
        }

        private double _mod2_desorb_temp;

        public double Trap2DesorbTemperature
        {
            get { return _mod2_desorb_temp; }
            set { SetProperty(ref _mod2_desorb_temp, value); }
        }

        /// <summary>
        /// Among the Trap2 values, this is the only duration; the rest are temperatures.
        /// </summary>
        private double _Mod2_Desorb_time;

        public double Trap2DesorbDuration
        {
            get { return _Mod2_Desorb_time; }
            set { SetProperty(ref _Mod2_Desorb_time, value); }
        }

        private double _mod2_bake_temp;

        public double Trap2BakeOutTemperature
        {
            get { return _mod2_bake_temp; }
            set { SetProperty(ref _mod2_bake_temp, value); }
        }
        #endregion
        #region Tab - Step 15 - Inject
        /// <summary>
        /// Trap3 has focusing, injection and trapping temperatures in separate fields.
        /// InjectionDuration sits between them and belongs to the same region.
        /// </summary>
        private double _Mod3_PreCool;

        public double Trap3FocusingTemperature
        {
            get { return _Mod3_PreCool; }
            set { SetProperty(ref _Mod3_PreCool, value); }
        }

        private double _mod3_inject_temp;

        public double Trap3InjectionTemperature
        {
            get { return _mod3_inject_temp; }
            set { SetProperty(ref _mod3_inject_temp, value); }
        }

        private double _mod3_inject_time;

        public double InjectionDuration
        {
            get { return _mod3_inject_time; }
            set { SetProperty(ref _mod3_inject_time, value); }
        }

        private double _mod3_trap_temp;
        public double Trap3TrappingTemperature
        {
            get { return _mod3_trap_temp; }
            set { SetProperty(ref _mod3_trap_temp, value); }
        }

        /// <summary>
        /// Like every duration here, it accepts zero or negative values without complaint.
        /// </summary>
        private double _Mod3_Cool_Delay;

        public double Trap3StabilizationDuration
        {
            get { return _Mod3_Cool_Delay; }
            set { SetProperty(ref _Mod3_Cool_Delay, value); }
        }

        private double _Mod3_Bake_time_Step3;

        public double Trap3Step13BakeOutDuration
        {
            get { return _Mod3_Bake_time_Step3; }
            set { SetProperty(ref _Mod3_Bake_time_Step3, value); }
        }

        private double _Mod3_Bake_time_Step13;
        public double Trap3Step3BakeOutDuration
        {
            get { return _Mod3_Bake_time_Step13; }
            set { SetProperty(ref _Mod3_Bake_time_Step13, value); }
        }
        #endregion

        #region Tab - Final
        /// <summary>
        /// This general bake-out duration is separate from the Trap3 and focuser bake-out
        /// durations. Each has its own field and notification.
        /// </summary>
        private double _Bake_time;

        public double BakeOutDuration
        {
            get { return _Bake_time; }
            set { SetProperty(ref _Bake_time, value); }
        }

        /// <summary>
        /// The only int setting, so a bound fractional value must be converted before it reaches
        /// this setter. No clamping to a 0–100 range is done here.
        /// </summary>
        private int _MixingOvenPercentage;
        public int MixingOvenPercentage
        {
            get { return _MixingOvenPercentage; }
            set { SetProperty(ref _MixingOvenPercentage, value); }
        }
        #endregion
        #region Tab - Final Sum

        /// <summary>
        /// Defaults to false. Atmopshere is stored regardless of this flag, and this class does no
        /// calculation with either value.
        /// </summary>
        private bool _Use_Pres_Comp;

        public bool IsPresCompCalcEnabled
        {
            get { return _Use_Pres_Comp; }
            set { SetProperty(ref _Use_Pres_Comp, value); }
        }
        #endregion
        #region Tab - I/S & Focus

        /// <summary>
        /// Like every bool here it defaults to false, so the step starts disabled until a derived
        /// class or a binding sets it.
        /// </summary>
        private bool _IsStep19Enabled;
        /**
          * STEP 19 is only used for the VOC MTO (since it requires ISTDs). If we're running a Gases MTO
          * (or a misconfigured VOC MTO) then we need to make sure we can disable STEP 19.
          */
        public bool IsStep19Enabled
        {
            get { return _IsStep19Enabled; }
            set { SetProperty(ref _IsStep19Enabled, value); }
        }


        /// <summary>
        /// The enabled and override flags below are two independent fields. Setting the override
        /// leaves IsFocuserBakeOutEnabled unchanged, and the reverse also holds.
        /// </summary>
        private bool _IsFocuserBakeoutEnabled;

        public bool IsFocuserBakeOutEnabled
        {
            get
            {
                return _IsFocuserBakeoutEnabled;
            }
            set
            {
                SetProperty(ref _IsFocuserBakeoutEnabled, value);
            }
        }

        private bool _IsFocuserBakeoutOverride;

        public bool IsFocuserBakeOutOverride

        {
            get
            {
                return _IsFocuserBakeoutOverride;
            }
            set
            {
                SetProperty(ref _IsFocuserBakeoutOverride, value);
            }
        }

        /// <summary>
        /// The delay and the duration below are stored separately. Nothing here adds them together
        /// or checks one against the other.
        /// </summary>
        private double _PostInject_FocuserBakeDelay;
        public double FocuserBakeOutDelayDuration
        {
            get { return _PostInject_FocuserBakeDelay; }
            set { SetProperty(ref _PostInject_FocuserBakeDelay, value); }
        }

        private double _PostInject_FocuserBake;

        public double FocuserBakeOutDuration
        {
            get { return _PostInject_FocuserBake; }
            set { SetProperty(ref _PostInject_FocuserBake, value); }
        }
        #endregion
        #region Tab - Post Injection

        /// <summary>
        /// Independent of the split-valve flags that follow. Setting a delay does not enable either
        /// of them.
        /// </summary>
        private double _PostInjectDelay;

        public double PostInjectDelayDuration
        {
            get { return _PostInjectDelay; }
            set { SetProperty(ref _PostInjectDelay, value); }
        }

        /// <summary>
        /// This flag and IsExtendedGCSplitValveEnabled are separate bools. Both can be true at
        /// once, since neither setter clears the other.
        /// </summary>
        private bool _PostInjectionDelayGCSplitValve;

        public bool IsPostInjectionDelayGCSplitValveEnabled
        {
            get { return _PostInjectionDelayGCSplitValve; }
            set { SetProperty(ref _PostInjectionDelayGCSplitValve, value); }
        }

        private double _GCTransferLine_Temp;

        public double GCTransferLineTemperature
        {
            get { return _GCTransferLine_Temp; }
            set { SetProperty(ref _GCTransferLine_Temp, value); }
        }

        private bool _ExtendedGCSPlitValve;

        public bool IsExtendedGCSplitValveEnabled
        {
            get { return _ExtendedGCSPlitValve; }
            set { SetProperty(ref _ExtendedGCSPlitValve, value); }
        }

        /// <summary>
        /// Enum-typed, so SetProperty stores any value, including an integer cast to
        /// GCReadyWaitOption that names no member. Until set, it holds the enum's zero value.
        /// </summary>
        private GCReadyWaitOption _GCReadyWaitOption;

        /// <summary>
        /// The property has the same name as its enum type. C# resolves each use of the name from
        /// context, as either the type or this member.
        /// </summary>
        public GCReadyWaitOption GCReadyWaitOption
        {
            get { return _GCReadyWaitOption; }
            set { SetProperty(ref _GCReadyWaitOption, value); }
        }

        #endregion
        #region Tab - Pulse Evac

        /// <summary>
        /// Stored as a double, so fractional attempt counts are accepted. No rounding happens in
        /// this class.
        /// </summary>
        private double _PulseEvacAttempts;

        public double PulseEvacAttempts
        {
            get { return _PulseEvacAttempts; }
            set { SetProperty(ref _PulseEvacAttempts, value); }
        }

        private double _PulseEvacInletCutOff;

        public double PulseEvacInletCutOff
        {
            get { return _PulseEvacInletCutOff; }
            set { SetProperty(ref _PulseEvacInletCutOff, value); }
        }

        private double _PulseEvacReservoir;

        public double PulseEvacReservoir
        {
            get { return _PulseEvacReservoir; }
            set { SetProperty(ref _PulseEvacReservoir, value); }
        }

        /// <summary>
        /// The reservoir cut-off, the reservoir difference and the volume cut-off are independent
        /// doubles. No relation between them is checked here.
        /// </summary>
        private double _PulseEvacReservoirCutOff;

        public double PulseEvacReservoirCutOff
        {
            get { return _PulseEvacReservoirCutOff; }
            set { SetProperty(ref _PulseEvacReservoirCutOff, value); }
        }

        private double _PulseEvacReservoirDiff;

        public double PulseEvacReservoirDiff
        {
            get { return _PulseEvacReservoirDiff; }
            set { SetProperty(ref _PulseEvacReservoirDiff, value); }
        }

        /// <summary>
        /// Like GCReadyWaitOption, this accepts any PulseEvacMode value, defined or not, and starts
        /// at the enum's zero value.
        /// </summary>
        private PulseEvacMode _PulseEvacType;

        public PulseEvacMode PulseEvacType
        {
            get { return _PulseEvacType; }
            set { SetProperty(ref _PulseEvacType, value); }
        }

        private double _PulseEvacVolumeCutOff;

        public double PulseEvacVolumeCutOff
        {
            get { return _PulseEvacVolumeCutOff; }
            set { SetProperty(ref _PulseEvacVolumeCutOff, value); }
        }


        #endregion
        #region END GC Volume
        /// <summary>
        /// A single volume value in its own region. No other property reads or derives from it.
        /// </summary>
        private double _InstrumentVolume;

        public double InstrumentVolume
        {
            get
            {
                return _InstrumentVolume;
            }
            set
            {
                SetProperty(ref _InstrumentVolume, value);
            }
        }


        #endregion




    }
}

/*
 * Defines the Mpt method settings model, a MethodModelBase that also implements the rotary
 * autosampler and E7650 setpoint interfaces. SetDefaultValues puts a fixed starting value into
 * each setting it names, with trap and bulkhead temperatures first, and ShallowClone copies the
 * object field by field. The defaults are the same as CtdMethodModel's apart from
 * InstrumentVolume, which is 7 here and 16 there, and IsFocuserBakeOutOverride, which this method
 * never assigns.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Interfaces;
using Brivabex.Modules.Methods.Models.Base;
using Brivabex.Modules.Methods.Models.Mpt;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;

namespace Brivabex.Modules.Method.Models.Mpt
{
    public class MptMethodModel : MethodModelBase, IFileModel<MptMethodModel>, IShallowCloneable<MptMethodModel>, IMptMethodModel,
        IRotaryAutoSamplerSetpoints, IRotaryAutoSamplerMethodSetpoints, IE7650Setpoints
    {
        /// <summary>
        /// A field-by-field copy: plain values separate from the source, while reference-typed
        /// members stay shared between the clone and the source.
        /// </summary>
        public MptMethodModel ShallowClone()
        {
            return (MptMethodModel)MemberwiseClone();
        }

        /// <summary>
        /// Overwrites every named setting unconditionally, so it also resets a model that has been
        /// edited; properties it does not name are left as they were.
        /// </summary>
        public void SetDefaultValues()
        {
            Trap1TrappingTemperature = -40.0;
            Trap1PreheatTemperature = 10.0;
            Trap1DesorbTemperature = 10.0;
            Trap1BakeOutTemperature = 150.0;

            BulkHead1TrappingTemperature = 30.0;
            BulkHead1DesorbTemperature = 30.0;
            BulkHead1BakeOutTemperature = 150.0;

            Trap2TrappingTemperature = -55.0;
            Trap2M1M2Temperature = -55.0;
            Trap2PreheatTemperature = -55.0;
            Trap2DesorbTemperature = 230.0;
            Trap2BakeOutTemperature = 210.0;
            BulkHead2TrappingTemperature = 30.0;
            BulkHead2DesorbTemperature = 60.0;
            BulkHead2BakeOutTemperature = 150.0;
            
            // Trap3 focusing at -180 is the coldest default in the model, below Trap2's -55 and
            // Trap1's -40 trapping values.
            Trap3FocusingTemperature = -180.0;
            Trap3TrappingTemperature = -60.0;
            Trap3InjectionTemperature = 80.0;
            RotaryValveBlockTemperature = 80.0;

            RotaryValveBlockBakeOutTemperature = 80.0;

            TCAux2 = 0.0;
            TCAux2IsEnabled = false;

            RAS1SampleTemperature = 0.0;
            RAS1ValveTemperature = 80.0;
            RAS1TransferLineTemperature = 80.0;

            RAS2SampleTemperature = 0.0;
            RAS2ValveTemperature = 80.0;
            RAS2TransferLineTemperature = 80.0;

            RAS3SampleTemperature = 0.0;
            RAS3ValveTemperature = 80.0;
            RAS3TransferLineTemperature = 80.0;
            BakeOutDuration = 10.0;
            IsDowCryoFree = false;

            CalStdPreflushDuration = 10.0;
            CalStdTrappingFlowRate = 60.0;
            GCTransferLineTemperature = 100.0;
            InstrumentVolume = 7;
            // IsFocuserBakeOutOverride is not assigned anywhere in this method, so it keeps its
            // prior value. CtdMethodModel's defaults set it to false.
            IsFocuserBakeOutEnabled = false;
            IsSampleHeated = false;
            PulseEvacType = PulseEvacMode.Off;

            IntStdPreflushDuration = 10.0;
            IntStdTrappingFlowRate = 60.0;
            M1M2TrappingFlowRate = 10.0;
            M1M2Volume = 50.0;
            Trap2DesorbDuration = 3.0;
            Trap3Step3BakeOutDuration = 3.0;
            Trap3Step13BakeOutDuration = 0;
            Trap3StabilizationDuration = 0.3;
            FocuserBakeOutDuration = 0.0;
            FocuserBakeOutDelayDuration = 0.0;
            // Superseded by the later assignment of 30, which runs after this line, so the default
            // that remains is 30.
            PostInjectDelayDuration = 25;
            PulseEvacAttempts = 3.0;
            PulseEvacReservoir = 1.5;
            PulseEvacReservoirDiff = 1.0;
            PulseEvacVolumeCutOff = 501.0;

            SamplePreflushDuration = 10;
            OvenPreheatDuration = 0.0;
            SampleTrappingFlowRate = 60.0;
            SampleTransferLineTemperature = 0.0;

            FlushPreFlushDuration = 10;
            FlushTrappingFlowRate = 60.0;
            FlushVolume = 75;

            GripperTemperature = 80.0;
            IsWaitForGripperEnabled = true;

            JunctionBlockTemperature = 0.0;
            IsWaitJunctionBlockEnabled = false;
            TransferLineTo7200Temperature = 80.0;
            IsWaitForTransferLineTo7200Enabled = true;

            LoopValveBlockTemperature = 80.0;
            IsWaitForLoopValveBlockEnabled = true;

            OvenTemperature = 0.0;
            MixingOvenTemperature = 0.0;
            IsWaitForOvenEnabled = false;

            TransferLineTemperature = 80.0;
            IsWaitForTransferLineEnabled = true;
            IsPresCompCalcEnabled = false;

            InjectionDuration = 1.0;
            PostInjectDelayDuration = 30.0;

            GCReadyWaitOption = GCReadyWaitOption.Step14;
            IsStep19Enabled = true;
        }
    }
}

/*
 * Defines the Ctd method settings model, a MethodModelBase that also implements the rotary
 * autosampler and E7650 setpoint interfaces. SetDefaultValues assigns a fixed value to each
 * setting it names, and ShallowClone gives a field-by-field copy of the result. Its defaults match
 * MptMethodModel's except for InstrumentVolume and IsFocuserBakeOutOverride.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Interfaces;
using Brivabex.Modules.Methods.Models.Base;
using Brivabex.Modules.Methods.Models.Ctd;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;

namespace Brivabex.Modules.Method.Models.Ctd
{
    public class CtdMethodModel : MethodModelBase, IFileModel<CtdMethodModel>, IShallowCloneable<CtdMethodModel>, ICtdMethodModel,
        IRotaryAutoSamplerSetpoints, IRotaryAutoSamplerMethodSetpoints, IE7650Setpoints
    {
        /// <summary>
        /// MemberwiseClone copies each field as it stands: value settings become independent, but
        /// any reference-typed member ends up shared by the copy and the original, so changing an
        /// object it points to shows through both.
        /// </summary>
        public CtdMethodModel ShallowClone()
        {
            return (CtdMethodModel)MemberwiseClone();
        }

        /// <summary>
        /// Writes values straight into the properties without reading anything first, so calling it
        /// again resets edited settings; any property not named here keeps the value it had before
        /// the call.
        /// </summary>
        public void SetDefaultValues()
        {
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
            // This is 16 here and 7 in MptMethodModel. Together with IsFocuserBakeOutOverride,
            // which only this model sets, it is the only place where the two sets of defaults
            // differ.
            InstrumentVolume = 16;
            IsFocuserBakeOutEnabled = false;
            IsFocuserBakeOutOverride = false;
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
            RotaryValveBlockTemperature = 80.0;
            FocuserBakeOutDuration = 0.0;
            FocuserBakeOutDelayDuration = 0.0;
            // Not the final value: the assignment of 30 further down runs later, so after this
            // method PostInjectDelayDuration reads 30.
            PostInjectDelayDuration = 25;
            PulseEvacAttempts = 3.0;
            PulseEvacReservoir = 1.5;
            PulseEvacReservoirDiff = 1.0;
            PulseEvacVolumeCutOff = 501.0;

            SamplePreflushDuration = 10;
            OvenPreheatDuration = 0.0;
            MixingOvenTemperature = 0.0;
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
            IsWaitForOvenEnabled = false;

            TransferLineTemperature = 80.0;
            IsWaitForTransferLineEnabled = true;
            IsPresCompCalcEnabled = false;

            Trap1TrappingTemperature = -40.0;
            Trap1PreheatTemperature = 10.0;
            Trap1DesorbTemperature = 10.0;
            Trap1BakeOutTemperature = 150.0;

            BulkHead1BakeOutTemperature = 150.0;
            BulkHead1DesorbTemperature = 30.0;
            BulkHead1TrappingTemperature = 30.0;

            BulkHead2BakeOutTemperature = 150.0;
            BulkHead2DesorbTemperature = 60.0;
            BulkHead2TrappingTemperature = 30.0;

            Trap2TrappingTemperature = -55.0;
            Trap2M1M2Temperature = -55.0;
            Trap2PreheatTemperature = -55.0;
            Trap2DesorbTemperature = 230.0;
            Trap2BakeOutTemperature = 210;

            Trap3FocusingTemperature = -180.0;
            Trap3TrappingTemperature = -60.0;
            Trap3InjectionTemperature = 80.0;

            InjectionDuration = 1.0;
            PostInjectDelayDuration = 30.0;

            RotaryValveBlockBakeOutTemperature = 80.0;
            GCReadyWaitOption = GCReadyWaitOption.Step14;
            IsStep19Enabled = true;
        }
    }
}

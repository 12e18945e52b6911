/*
 * Lists the E7650 method setpoints. Each heated zone has a temperature paired with a flag for
 * whether to wait on it. There is also a sample-heating flag, and the TCAux1 and TCAux2 values
 * each come with their own enable flag.
 */
namespace Brivabex.Modules.Methods.Interfaces
{
    interface IE7650Setpoints
    {
        bool IsWaitForOvenEnabled { get; }
        double OvenTemperature { get; }

        bool IsWaitForGripperEnabled { get; }
        double GripperTemperature { get; }

        bool IsWaitForLoopValveBlockEnabled { get; }
        double LoopValveBlockTemperature { get; }

        bool IsWaitForTransferLineEnabled { get; }
        double TransferLineTemperature { get; }

        bool IsWaitForTransferLineTo7200Enabled { get; }
        double TransferLineTo7200Temperature { get; }

        bool IsWaitJunctionBlockEnabled { get; }
        double JunctionBlockTemperature { get; }

        bool IsSampleHeated { get; }

        bool TCAux1IsEnabled { get; }
        bool TCAux2IsEnabled { get; }
        double TCAux1 { get; }
        double TCAux2 { get; }
    }
}

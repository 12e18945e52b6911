/*
 * Describes the Mil method parameters as a flat set of read-only durations, temperatures and four
 * bool switches. Unlike the other method models, it inherits no setpoint interfaces and declares
 * no enum-typed members, so an implementer supplies only these twenty members.
 */
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Methods.Models.Mil
{
    internal interface IMilMethodModel
    {
        double BackFillDuration { get; }
        double BackRotaryTemperature { get; }
        double BakeOutDuration { get; }
        double DelayFlushDuration { get; }
        double FlushDuration { get; }
        double FocusDuration { get; }
        double FocuserTemperature { get; }
        double FrontRotaryTemperature { get; }
        double GCTransferLineTemperature { get; }
        double GripperTemperature { get; }
        double InjectDuration { get; }
        bool IsFocuserEnabled { get; }
        bool IsGCSplitValveEnabled { get; }
        bool IsSurrogatePressurizationEnabled { get; }
        double JunctionBlockTemperature { get; }
        double LoopValveBlockTemperature { get; }
        double TransferLineTemperature { get; }
        /// <summary>
        /// IsIntStdEnabled and IntStdDuration pair a switch with its own duration value.
        /// </summary>
        bool IsIntStdEnabled { get; }
        double IntStdDuration { get; }
        double GCStartDelayDuration { get; }
    }
}

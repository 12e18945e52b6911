/*
 * Declares eight heater-channel interfaces with the same shape and one valve interface. Each
 * channel interface pairs a read-only double reading with a settable double setpoint, a byte
 * heater maximum, and int gain and zero values. Every member carries the channel name as a prefix,
 * so one class can implement several of these interfaces without name clashes or explicit
 * interface implementation. IValves exposes eight settable bool valve states.
 */
namespace Elrinex.Interfaces
{
    internal interface IChillerA
    {
        /// <summary>
        /// Get-only, so code holding this interface can read the value but cannot assign it; of the
        /// double pair, only the setpoint is writable.
        /// </summary>
        double ChillerA { get; }
        double ChillerASetpoint { get; set; }
        /// <summary>
        /// As a byte, the heater maximum is limited to 0 through 255, and larger ints need a cast
        /// that wraps in an unchecked context, for example (byte)300 gives 44.
        /// </summary>
        byte ChillerAHeaterMax { get; set; }
        int ChillerAGain { get; set; }
        int ChillerAZero { get; set; }
    }

    internal interface IChillerB
    {
        double ChillerB { get; }
        double ChillerBSetpoint { get; set; }
        byte ChillerBHeaterMax { get; set; }
        int ChillerBGain { get; set; }
        int ChillerBZero { get; set; }
    }

    internal interface IGripper
    {
        double Gripper { get; }
        double GripperSetpoint { get; set; }
        byte GripperHeaterMax { get; set; }
        int GripperGain { get; set; }
        int GripperZero { get; set; }
    }

    internal interface ILineToJunction
    {
        double LineToJunction { get; }
        double LineToJunctionSetpoint { get; set; }
        byte LineToJunctionHeaterMax { get; set; }
        int LineToJunctionGain { get; set; }
        int LineToJunctionZero { get; set; }
    }

    internal interface ILoopBlock
    {
        double LoopBlock { get; }
        double LoopBlockSetpoint { get; set; }
        byte LoopBlockHeaterMax { get; set; }
        int LoopBlockGain { get; set; }
        int LoopBlockZero { get; set; }
    }

    internal interface IOven
    {
        double Oven { get; }
        double OvenSetpoint { get; set; }
        byte OvenHeaterMax { get; set; }
        int OvenGain { get; set; }
        int OvenZero { get; set; }
    }

    internal interface ITransferLine
    {
        double TransferLine { get; }
        double TransferLineSetpoint { get; set; }
        byte TransferLineHeaterMax { get; set; }
        int TransferLineGain { get; set; }
        int TransferLineZero { get; set; }
    }

    internal interface ITransferLineTo7200
    {
        double TransferLineTo7200 { get; }
        double TransferLineTo7200Setpoint { get; set; }
        byte TransferLineTo7200HeaterMax { get; set; }
        int TransferLineTo7200Gain { get; set; }
        int TransferLineTo7200Zero { get; set; }
    }

    internal interface IValves
    {
        /// <summary>
        /// Every valve is a plain settable bool, so each one can be switched on its own through
        /// this interface.
        /// </summary>
        bool LoopValve { get; set; }
        bool SurrogateFillValve { get; set; }
        bool N2PressurizeValve { get; set; }
        bool LoopFlushControlValve { get; set; }
        bool E7650InjectGasValve { get; set; }
        bool Aux2Valve { get; set; }
        bool Aux3Valve { get; set; }
        bool Aux4Valve { get; set; }
    }
}

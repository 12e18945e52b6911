/*
 * Read-only boolean states of the 7032D valves. It extends the analog outputs, so the GC split
 * valve is reported with them.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    public interface I7032DValves : I7032DAnalogOuts
    {
        bool ThreeWayValve { get; }

        bool CryoValve { get; }

        bool PressurizeValve { get; }

        bool BackFlushControlValve { get; }

        bool TwoPositionA { get; }

        bool TwoPositionB { get; }

        bool InjectGasValve { get; }
    }
}

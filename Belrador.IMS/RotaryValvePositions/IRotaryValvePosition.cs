namespace Belrador.IMS.RotaryValvePositions
{
    /// <summary>
    /// A position of a rotary valve and the encoder voltage that the valve reads there.
    /// </summary>
    public interface IRotaryValvePosition
    {
        double EncoderVoltage { get; }
        string PositionAsString { get; }

        bool GetIsAtVoltage(double voltage);
    }
}

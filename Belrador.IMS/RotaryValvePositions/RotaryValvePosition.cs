using System;

namespace Belrador.IMS.RotaryValvePositions
{
    /// <summary>
    /// The valve stands at this position while its encoder reads within the window either side of
    /// the position's voltage.
    /// </summary>
    public sealed class RotaryValvePosition<TPosition> : IRotaryValvePosition
    {
        private readonly double _VoltageWindow;

        public RotaryValvePosition(TPosition position, string positionAsString, double encoderVoltage, double voltageWindow)
        {
            Position = position;
            PositionAsString = positionAsString;
            EncoderVoltage = encoderVoltage;
            _VoltageWindow = voltageWindow;
        }

        public double EncoderVoltage { get; }
        public TPosition Position { get; }
        public string PositionAsString { get; }

        public bool GetIsAtVoltage(double voltage)
        {
            return Math.Abs(voltage - EncoderVoltage) <= _VoltageWindow;
        }
    }
}

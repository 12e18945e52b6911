using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// This interface defines all of the 7032D Valves.
    /// To use this, call it with "using E7032D";
    /// </summary>
    public interface I7032DValves

    {
        #region Solenoids

        /// <summary>
        /// Each solenoid property maps to the board solenoid of the same name.
        /// </summary>
        bool ThreeWayValve { get; set; }
        bool CryoValve { get; set; }
        bool PressurizeValve { get; set; }
        bool BackFlushControlValve { get; set; }

        bool InjectGasValve { get; set; }

        /// <summary>
        /// Sets the listed valves to false. Check the implementation for which outputs it covers.
        /// </summary>
        void TurnOffAllValves();

        #endregion Solenoids

        #region TwoPositionValves

        /// <summary>
        /// Two-position valve A; true and false select its two positions.
        /// </summary>
        bool TwoPositionA { get; set; }

        bool TwoPositionB { get; set; }

        #endregion TwoPositionValves
    }
}

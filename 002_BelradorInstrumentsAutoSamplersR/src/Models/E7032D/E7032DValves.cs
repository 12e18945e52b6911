/*
 * Maps the E7032D valve outputs onto named Unicard components. Solenoids and two-position valves
 * each read and write their own keyed component. InjectGasValve and GCSplitValve go through
 * lookups that take an extra true argument: one uses the "Cryofocuser" temperature zone and the
 * other the "GCSplitValve" analog output. TurnOffAllValves drives each listed output to false
 * through its setter.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// This file holds the valves for the E7032D
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class E7032DValves : I7032DValves, I7032DAnalogOuts
    {
        /// <summary>
        /// Shared component set. Every property resolves its component here by string key on each
        /// access.
        /// </summary>
        private readonly IUnicardComponents _UnicardController;

        public E7032DValves(IUnicardComponents unicardController)
        {
            _UnicardController = unicardController;
        }

        #region E7032DValves

        public bool ThreeWayValve
        {
            get { return _UnicardController.GetSolenoid("ThreeWayValve").Value; }
            set { _UnicardController.GetSolenoid("ThreeWayValve").SetValue(value); }
        }

        public bool CryoValve
        {
            get { return _UnicardController.GetSolenoid("CryoValve").Value; }
            set { _UnicardController.GetSolenoid("CryoValve").SetValue(value); }
        }

        public bool PressurizeValve
        {
            get { return _UnicardController.GetSolenoid("PressurizeValve").Value; }
            set { _UnicardController.GetSolenoid("PressurizeValve").SetValue(value); }
        }

        public bool BackFlushControlValve
        {
            get { return _UnicardController.GetSolenoid("BackFlushControlValve").Value; }
            set { _UnicardController.GetSolenoid("BackFlushControlValve").SetValue(value); }
        }

        public bool TwoPositionA
        {
            get { return _UnicardController.GetTwoPosValve("TwoPositionA").Value; }
            set { _UnicardController.GetTwoPosValve("TwoPositionA").SetValue(value); }
        }

        public bool TwoPositionB
        {
            get { return _UnicardController.GetTwoPosValve("TwoPositionB").Value; }
            set { _UnicardController.GetTwoPosValve("TwoPositionB").SetValue(value); }
        }

        public bool InjectGasValve
        {
            // This reads the setpoint of the Cryofocuser zone rather than a solenoid state.
            get { return _UnicardController.GetTemperatureZone(true, "Cryofocuser").Setpoint; }
            set
            {
                // Writing this property sets the Cryofocuser zone's setpoint through its
                // controller.
                _UnicardController.GetTemperatureZone(true, "Cryofocuser").Controller.SetSetpoint(value);
            }
        }

        /// <summary>
        /// This property is not part of I7032DValves, so it is reachable only through the concrete
        /// type.
        /// </summary>
        public bool GCSplitValve
        {
            get { return _UnicardController.GetAnalogOut(true, "GCSplitValve").Value; }
            set
            {
                _UnicardController.GetAnalogOut(true, "GCSplitValve").SetValue(value);
            }
        }

        /// <summary>
        /// Clears the outputs in the order listed, each with its own lookup and write.
        /// ThreeWayValve is not assigned here.
        /// </summary>
        public void TurnOffAllValves()
        {
            CryoValve = false;
            PressurizeValve = false;
            BackFlushControlValve = false;
            TwoPositionA = false;
            TwoPositionB = false;
            InjectGasValve = false;
            GCSplitValve = false;
        }

        #endregion E7032DValves
    }
}

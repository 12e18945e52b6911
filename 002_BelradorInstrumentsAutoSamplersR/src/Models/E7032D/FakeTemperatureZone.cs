/*
 * Implements ITemperatureZone<double> with constant readings and commands that do nothing. Every
 * numeric property reports 0. The nested controller and calibration items accept every call and
 * report success without storing anything. Code that drives this zone gets success results and a
 * zone that never heats, never cools and never trips safety.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// Placeholder temperature zone that reports fixed values and ignores all commands
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class FakeTemperatureZone : ITemperatureZone<double>
    {
        #region Private Classes

        /// <summary>
        /// Every query returns a fixed value. Every command is a no-op, and each bool-returning
        /// setter returns true even though nothing is stored.
        /// </summary>
        private sealed class FakeController : ITemperatureZoneController<double>
        {
            public string DebugStatus => "None";

            public int HeaterPowerOffset => 0;

            public string Name => "None";

            public double Value => 0;

            public void DisableSetpointAlias()
            {
                
            }

            public void EnableSetpointAlias()
            {
            }

            public string GetStatus()
            {
                return "None";
            }

            public string GetStatus(string prefix)
            {
                return "None";
            }

            /// <summary>
            /// IsHeating and IsCooling are always false, whatever offset is passed.
            /// </summary>
            public bool IsCooling(double offset = 0)
            {
                return false;
            }

            public bool IsHeating(double offset = 0)
            {
                return false;
            }

            /// <summary>
            /// Both range checks always return true, so any wait on this zone reaching setpoint
            /// finishes at once.
            /// </summary>
            public bool IsWithinSetpointRange(double absoluteWindow, bool inclusive = true)
            {
                return true;
            }

            public bool IsWithinSetpointRange(double min, double max, bool inclusive = true)
            {
                return true;
            }

            public void Refresh()
            {
                
            }

            public void ResetSafety()
            {
                
            }

            public bool SetHeaterMax(byte value)
            {
                return true;
            }

            public void SetHeaterPowerOffset(int value)
            {
            }

            /// <summary>
            /// Returns true, yet Value and the zone's Setpoint stay at 0 afterwards.
            /// </summary>
            public bool SetSetpoint(double value)
            {
                return true;
            }

            public bool SetSetpoint(double value, byte heaterMax)
            {
                return true;
            }

            public bool SetSetpointAlias(double value)
            {
                return true;
            }

            public bool SetValue(double value)
            {
                return true;
            }

            public void ShutDownHeater()
            {
            }

            public void TurnOffHeater(double setpoint = 0)
            {
            }
        }

        /// <summary>
        /// A calibration item whose Value and Setpoint are always 0. Load and apply calls do
        /// nothing.
        /// </summary>
        private sealed class FakeCalibrationItem : ICalibrationItem<int>
        {
            #region Properties

            public string Name => "Fake";

            public int Value => 0;

            public int Setpoint
            {
                get
                {
                    return 0;
                }

                // Assigned values are discarded, so reading Setpoint back still gives 0.
                set
                {
                }
            }

            #endregion Properties

            #region Methods

            public void ApplySetpoint()
            {
            }

            public void LoadSetpoint()
            {

            }

            public bool SetValue(int value)
            {
                return true;
            }

            #endregion Methods
        }

        #endregion Private Classes

        #region Events

        /// <summary>
        /// No code in this class raises this event, so subscribers are never notified.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        public byte HeaterMax => 0;

        public byte HeaterPower => 0;

        public bool IsSafetyTripped => false;

        public bool IsSetpointAliasEnabled => false;

        public string Name => "Fake";

        public double Setpoint => 0;

        public double SetpointAlias => 0;

        /// <summary>
        /// A fixed status string, independent of the other properties.
        /// </summary>
        public string Status => "0 (0)";

        public double Value => 0;
        /// <summary>
        /// Created once per zone instance, so every read returns the same controller object.
        /// </summary>
        public ITemperatureZoneController<double> Controller { get; } = new FakeController();

        /// <summary>
        /// Gain and Zero are separate instances of the same no-op item.
        /// </summary>
        public ICalibrationItem<int> Gain { get; } = new FakeCalibrationItem();

        public double HeaterPowerPercent => 0;

        public ICalibrationItem<int> Zero { get; } = new FakeCalibrationItem();

        #endregion Properties
    }
}

/*
 * Looks up every kind of Unicard component by name, one at a time. For analog inputs, pressure
 * sensors, solenoids, two-position valves and temperature zones, it can also return the whole set.
 * Each single-item getter defaults its name with [CallerMemberName]. For example, a property
 * called AnalogIn1 that calls GetAnalogIn() passes "AnalogIn1" without writing it out. The strings
 * in UnicardComponentNames follow the same property names.
 */
using Belrador.SL2.Models.Base;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// An abstraction of the Unicard data
    /// </summary>
    public interface IUnicardComponents
    {
        #region Method Block
        ICalibration<double> GetAnalogIn([CallerMemberName] string name = null);
        /// <summary>
        /// A Dictionary ValueCollection is a view over the dictionary it came from, so it reflects
        /// later additions or removals.
        /// </summary>
        Dictionary<string, ICalibration<double>>.ValueCollection GetAnalogIns();
        /// <summary>
        /// The overloads with a leading isValve bool return bool-typed components, next to the
        /// byte-typed and double-typed versions; the compiler picks the overload by that first
        /// argument.
        /// </summary>
        IComponentSetValue<bool> GetAnalogOut(bool isValve, [CallerMemberName] string name = null);
        IComponentSetValue<byte> GetAnalogOut([CallerMemberName] string name = null);
        IComponentValue<bool> GetGCIn([CallerMemberName] string name = null);
        IComponentSetValue<bool> GetGCOut([CallerMemberName] string name = null);
        IComponentSetValue<bool> GetMPOSBit([CallerMemberName] string name = null);
        IComponentSetValue<bool> GetLED([CallerMemberName] string name = null);
        IComponentSetValue<int> GetMultiPositionValve([CallerMemberName] string name = null);
        ICalibration<double> GetPressureSensor([CallerMemberName] string name = null);
        Dictionary<string, ICalibration<double>>.ValueCollection GetPressureSensors();
        IComponentSetValue<bool> GetSolenoid([CallerMemberName] string name = null);
        Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetSolenoids();
        ITemperatureZone<bool> GetTemperatureZone(bool isValve, [CallerMemberName] string name = null);
        ITemperatureZone<double> GetTemperatureZone([CallerMemberName] string name = null);
        IComponentSetValue<bool> GetTwoPosValve([CallerMemberName] string name = null);
        Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetTwoPosValves();
        Dictionary<string, ITemperatureZone<double>>.ValueCollection GetTemperatureZones();
        ICalibration<double> GetVoltageSensor([CallerMemberName] string name = null);
        /// <summary>
        /// Unlike the getters, this method takes an explicit name with no caller default.
        /// </summary>
        void RefreshComponent(string name);
        #endregion
    }
}

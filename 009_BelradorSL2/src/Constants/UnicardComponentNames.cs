using Belrador.MVVM.Utils.Reflection;
using Belrador.SL2.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Constants
{
    /// <summary>
    /// Contains the names of all Unicard components, grouped by component kind
    /// </summary>
    public static class UnicardComponentNames
    {
        #region "All" - property returning all names
        /// <summary>
        /// Builds the combined list by concatenating each kind's All list in a fixed order: analog
        /// ins, analog outs, GC ins and outs, LEDs, MPOS bits, multi-position valves, pressure
        /// sensors, solenoids, temperature zones, two-position valves, then voltage sensors.
        /// Duplicates are not removed, so a name shared by two kinds appears twice.
        /// </summary>
        private static IEnumerable<string> GetAllNames()
        {
            // A fresh list is filled here, so callers of All never share or alter the per-kind
            // lists.
            List<string> temp = new List<string>();

            temp.AddRange(AnalogIns.All);
            temp.AddRange(AnalogOuts.All);
            temp.AddRange(GCIns.All);
            temp.AddRange(GCOuts.All);
            temp.AddRange(LEDs.All);
            temp.AddRange(MPOSBits.All);
            temp.AddRange(MultiPositionValves.All);
            temp.AddRange(PressureSensors.All);
            temp.AddRange(Solenoids.All);
            temp.AddRange(TemperatureZones.All);
            temp.AddRange(TwoPosValves.All);
            temp.AddRange(VoltageSensors.All);

            return temp;
        }

        /// <summary>
        /// Evaluated once, when this class is first initialized. Reading each nested All at that
        /// point forces its class to initialize first, so none of the entries is still null.
        /// </summary>
        public static readonly IEnumerable<string> All = GetAllNames();
        #endregion

        #region Nested type: AnalogIns
        /// <summary>
        /// A static class that contains string constants for each AnalogIn component
        /// </summary>
        public static class AnalogIns
        {
            #region Property Block
            /// <summary>
            /// These strings must match the property names on the matching interface, because All
            /// is built from those property names rather than from these fields.
            /// </summary>
            public static readonly string AnalogIn1 = "AnalogIn1";
            public static readonly string AnalogIn2 = "AnalogIn2";
            public static readonly string AnalogIn3 = "AnalogIn3";
            public static readonly string AnalogIn4 = "AnalogIn4";
            public static readonly string AnalogIn5 = "AnalogIn5";
            public static readonly string AnalogIn6 = "AnalogIn6";
            /// <summary>
            /// Built by reflection over the IAnalogIns properties and materialized with ToList.
            /// Adding or renaming a property there changes this list without any edit here.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IAnalogIns)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: AnalogOuts
        /// <summary>
        /// A static class that contains string constants for each AnalogOut component
        /// </summary>
        public static class AnalogOuts
        {
            #region Property Block
            /// <summary>
            /// Values must match the IAnalogOuts property names, which are the source of All.
            /// </summary>
            public static readonly string AnalogOut1 = "AnalogOut1";
            public static readonly string AnalogOut2 = "AnalogOut2";
            public static readonly string AnalogOut3 = "AnalogOut3";
            public static readonly string AnalogOut4 = "AnalogOut4";
            public static readonly string AnalogOut5 = "AnalogOut5";
            public static readonly string AnalogOut6 = "AnalogOut6";
            /// <summary>
            /// Reflection snapshot of the IAnalogOuts property names, fixed once the class
            /// initializes.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IAnalogOuts)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: GcIns
        /// <summary>
        /// A static class that contains string constants for each GcIn component
        /// </summary>
        public static class GCIns
        {
            #region Property Block
            /// <summary>
            /// Values must match the IGCIns property names.
            /// </summary>
            public static readonly string GCIn1 = "GCIn1";
            public static readonly string GCIn2 = "GCIn2";
            /// <summary>
            /// Names come from IGCIns, whose members are read-only bools.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IGCIns)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: GcOuts
        /// <summary>
        /// A static class that contains string constants for each GcOut component
        /// </summary>
        public static class GCOuts
        {
            #region Property Block
            /// <summary>
            /// Values must match the IGCOuts property names.
            /// </summary>
            public static readonly string GCOut1 = "GCOut1";
            public static readonly string GCOut2 = "GCOut2";
            /// <summary>
            /// Names come from IGCOuts, whose members are bools.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IGCOuts)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: LEDs
        /// <summary>
        /// A static class that contains string constants for each LED component
        /// </summary>
        public static class LEDs
        {
            #region Property Block
            /// <summary>
            /// Values must match the ILEDs property names.
            /// </summary>
            public static readonly string LED1 = "LED1";
            public static readonly string LED2 = "LED2";
            /// <summary>
            /// Names come from the ILEDs properties.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ILEDs)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: MPOSBits
        /// <summary>
        /// A static class that contains string constants for each MPOSBit component
        /// </summary>
        public static class MPOSBits
        {
            #region Property Block
            /// <summary>
            /// Values must match the IMPOSBits property names.
            /// </summary>
            public static readonly string MPOSBit1 = "MPOSBit1";
            public static readonly string MPOSBit2 = "MPOSBit2";
            public static readonly string MPOSBit3 = "MPOSBit3";
            /// <summary>
            /// Names come from the IMPOSBits properties, three in the shown interface.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IMPOSBits)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: MultiPositionValves
        /// <summary>
        /// A static class that contains string constants for each MultiPositionValve component
        /// </summary>
        public static class MultiPositionValves
        {
            #region Property Block
            /// <summary>
            /// The field and the IMultiPositionValves property share the same single name.
            /// </summary>
            public static readonly string MultiPositionValve = "MultiPositionValve";
            /// <summary>
            /// This list holds one entry for the single multi-position valve.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IMultiPositionValves)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: PressureSensors
        /// <summary>
        /// A static class that contains string constants for each PressureSensor component
        /// </summary>
        public static class PressureSensors
        {
            #region Property Block
            /// <summary>
            /// The field name is singular, but the value is "PressureSensors1" so that it matches
            /// the IPressureSensors property name. Keep the plural form, or lookups by name will
            /// miss.
            /// </summary>
            public static readonly string PressureSensor1 = "PressureSensors1";
            public static readonly string PressureSensor2 = "PressureSensors2";
            /// <summary>
            /// Names come from the IPressureSensors properties, such as "PressureSensors1".
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IPressureSensors)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: Solenoids
        /// <summary>
        /// A static class that contains string constants for each Solenoid component
        /// </summary>
        public static class Solenoids
        {
            #region Property Block
            /// <summary>
            /// Values must match the ISolenoids property names.
            /// </summary>
            public static readonly string Solenoid1 = "Solenoid1";
            public static readonly string Solenoid2 = "Solenoid2";
            public static readonly string Solenoid3 = "Solenoid3";
            public static readonly string Solenoid4 = "Solenoid4";
            /// <summary>
            /// Names come from the ISolenoids properties.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ISolenoids)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: TemperatureZones
        /// <summary>
        /// A static class that contains string constants for each TemperatureZone component
        /// </summary>
        public static class TemperatureZones
        {
            #region Property Block
            /// <summary>
            /// Values must match the ITemperatureZones property names.
            /// </summary>
            public static readonly string TemperatureZone1 = "TemperatureZone1";
            public static readonly string TemperatureZone2 = "TemperatureZone2";
            public static readonly string TemperatureZone3 = "TemperatureZone3";
            public static readonly string TemperatureZone4 = "TemperatureZone4";
            /// <summary>
            /// Names come from the ITemperatureZones properties.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ITemperatureZones)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: TwoPosValves
        /// <summary>
        /// A static class that contains string constants for each TwoPosValve component
        /// </summary>
        public static class TwoPosValves
        {
            #region Property Block
            /// <summary>
            /// Values must match the ITwoPosValves property names, TwoPosA and TwoPosB.
            /// </summary>
            public static readonly string TwoPosA = "TwoPosA";
            public static readonly string TwoPosB = "TwoPosB";
            /// <summary>
            /// Names come from the ITwoPosValves properties.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ITwoPosValves)).Select(q => q.Name).ToList();
            #endregion
        }
        #endregion

        #region Nested type: VoltageSensors
        /// <summary>
        /// A static class that contains string constants for each VoltageSensor component
        /// </summary>
        public static class VoltageSensors
        {
            #region Property Block
            /// <summary>
            /// Values must match the IVoltageSensors property names.
            /// </summary>
            public static readonly string VoltageSensor1 = "VoltageSensor1";
            public static readonly string VoltageSensor2 = "VoltageSensor2";
            public static readonly string VoltageSensor3 = "VoltageSensor3";
            /// <summary>
            /// Names come from the IVoltageSensors properties, three in the shown interface.
            /// </summary>
            public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IVoltageSensors)).Select(q => q.Name).ToList();
            #endregion

        }
        #endregion
    }
}

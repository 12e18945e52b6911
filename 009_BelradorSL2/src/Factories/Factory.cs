/*
 * Builds the component models of one board from an interface type, one model for each public
 * property of that interface. Every builder follows the same path. It checks the type and
 * enumerates its properties. It translates each property name through GetComponentNameFromKey and
 * constructs the model with the shared event aggregator and board number. It then stores the model
 * under the translated name. A model gets SetCanPublishEvents(true) only when the map gives it a
 * name different from its property name, and some builders also flag models whose property is
 * declared on a matching virtual interface.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Belrador.Common.Functions;
using Belrador.MVVM.Utils.Reflection;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Factories
{
    static class Factory
    {
        /// <summary>
        /// Builds analog inputs. A model is flagged virtual only when its property's DeclaringType
        /// is IVirtualAnalogIns itself, so properties declared on any other interface give
        /// non-virtual inputs.
        /// </summary>
        internal static Dictionary<string, AnalogIn> GetAnalogIns(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, AnalogIn>();

            // Properties come from ReflectionHelper.GetPublicProperties here, while the GC, MPOS
            // bit, LED, multi-position valve and voltage builders call type.GetProperties
            // directly.
            var propertyInfos = ReflectionHelper.GetPublicProperties(type);
            foreach (var propertyInfo in propertyInfos)
            {
                var key = propertyInfo.Name;
                // Example: if the map returns "Oven" for property "AnalogIn1", the model is stored
                // under "Oven" and publishing is enabled; if it returns "AnalogIn1",
                // SetCanPublishEvents is never called.
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentAnalogIn = new AnalogIn(eventAggregator, boardNumber, key, lValue, propertyInfo.DeclaringType == typeof(IVirtualAnalogIns));
                if (key != lValue)
                {
                    currentAnalogIn.SetCanPublishEvents(true);
                }

                // Dictionary.Add throws ArgumentException when two properties map to the same name
                // and ArgumentNullException when the mapped name is null, so each property needs a
                // distinct non-null mapped name.
                dicReturn.Add(lValue, currentAnalogIn);
            }
            return dicReturn;
        }
        /// <summary>
        /// Same shape as GetAnalogIns for outputs; the virtual flag is set for properties declared
        /// on IVirtualAnalogOuts.
        /// </summary>
        internal static Dictionary<string, AnalogOut> GetAnalogOuts(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, AnalogOut>();

            var propertyInfos = ReflectionHelper.GetPublicProperties(type);
            foreach (var propertyInfo in propertyInfos)
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentAnalogOut = new AnalogOut(eventAggregator, boardNumber, key, lValue, propertyInfo.DeclaringType == typeof(IVirtualAnalogOuts));
                if (key != lValue)
                {
                    currentAnalogOut.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentAnalogOut);
            }

            return dicReturn;
        }
        /// <summary>
        /// GC inputs carry no virtual flag. For an interface type, Type.GetProperties returns only
        /// the properties that interface declares itself, not those of interfaces it extends, so
        /// inherited members produce no models here.
        /// </summary>
        internal static Dictionary<string, GCIn> GetGCIns(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, GCIn>();

            foreach (var propertyInfo in type.GetProperties())
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentGCIn = new GCIn(eventAggregator, boardNumber, key, lValue);
                if (key != lValue)
                {
                    currentGCIn.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentGCIn);
            }

            return dicReturn;
        }
        /// <summary>
        /// Built like GetGCIns; each output is keyed by its mapped name, so callers look it up by
        /// the map's value, not by the property name.
        /// </summary>
        internal static Dictionary<string, GCOut> GetGCOuts(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, GCOut>();

            foreach (var propertyInfo in type.GetProperties())
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentGCOut = new GCOut(eventAggregator, boardNumber, key, lValue);
                if (key != lValue)
                {
                    currentGCOut.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentGCOut);
            }

            return dicReturn;
        }
        /// <summary>
        /// MPOS bit models get no virtual flag; an interface with no properties yields an empty
        /// dictionary.
        /// </summary>
        internal static Dictionary<string, MPOSBit> GetMPOSBits(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, MPOSBit>();
            foreach (var propertyInfo in type.GetProperties())
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentMPOSBit = new MPOSBit(eventAggregator, boardNumber, key, lValue);
                if (key != lValue)
                {
                    currentMPOSBit.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentMPOSBit);
            }

            return dicReturn;
        }
        /// <summary>
        /// Each call creates a new dictionary and new LED models, which share only the event
        /// aggregator passed in.
        /// </summary>
        internal static Dictionary<string, LED> GetLEDs(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, LED>();

            foreach (var propertyInfo in type.GetProperties())
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentLED = new LED(eventAggregator, boardNumber, key, lValue);
                if (key != lValue)
                {
                    currentLED.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentLED);
            }

            return dicReturn;
        }
        /// <summary>
        /// The constructor receives the property name first and the mapped name second; when both
        /// are equal the model still gets both, but publishing is not enabled.
        /// </summary>
        internal static Dictionary<string, MultiPositionValve> GetMultiPositionValves(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, MultiPositionValve>();

            foreach (var propertyInfo in type.GetProperties())
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentMultiPositionValve = new MultiPositionValve(eventAggregator, boardNumber, key, lValue);
                if (key != lValue)
                {
                    currentMultiPositionValve.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentMultiPositionValve);
            }

            return dicReturn;
        }
        /// <summary>
        /// Pressure sensors are flagged virtual when declared on IVirtualPressureSensors.
        /// </summary>
        internal static Dictionary<string, PressureSensor> GetPressureSensors(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, PressureSensor>();

            var propertyInfos = ReflectionHelper.GetPublicProperties(type);
            foreach (var propertyInfo in propertyInfos)
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentPressure = new PressureSensor(eventAggregator, boardNumber, key, lValue, propertyInfo.DeclaringType == typeof(IVirtualPressureSensors));
                if (key != lValue)
                {
                    currentPressure.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentPressure);
            }

            return dicReturn;
        }
        /// <summary>
        /// Solenoids are flagged virtual when declared on IVirtualSolenoids.
        /// </summary>
        internal static Dictionary<string, Solenoid> GetSolenoids(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, Solenoid>();

            var propertyInfos = ReflectionHelper.GetPublicProperties(type);
            foreach (var propertyInfo in propertyInfos)
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentSolenoid = new Solenoid(eventAggregator, boardNumber, key, lValue, propertyInfo.DeclaringType == typeof(IVirtualSolenoids));
                if (key != lValue)
                {
                    currentSolenoid.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentSolenoid);
            }

            return dicReturn;
        }
        /// <summary>
        /// Temperature zones are flagged virtual when declared on IVirtualTemperatureZones.
        /// </summary>
        internal static Dictionary<string, TemperatureZone> GetTemperatureZones(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, TemperatureZone>();

            var propertyInfos = ReflectionHelper.GetPublicProperties(type);
            foreach (var propertyInfo in propertyInfos)
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var temperatureZone = new TemperatureZone(eventAggregator, boardNumber, key, lValue, propertyInfo.DeclaringType == typeof(IVirtualTemperatureZones));
                if (key != lValue)
                {
                    temperatureZone.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, temperatureZone);
            }

            return dicReturn;
        }
        /// <summary>
        /// Two-position valves use the helper's property list but always pass false as the virtual
        /// argument, whichever interface declares the property.
        /// </summary>
        internal static Dictionary<string, TwoPosValve> GetTwoPosValves(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, TwoPosValve>();

            var propertyInfos = ReflectionHelper.GetPublicProperties(type);
            foreach (var propertyInfo in propertyInfos)
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentTwoPosValve = new TwoPosValve(eventAggregator, boardNumber, key, lValue, false);
                if (key != lValue)
                {
                    currentTwoPosValve.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentTwoPosValve);
            }

            return dicReturn;
        }
        /// <summary>
        /// Voltage sensors use type.GetProperties and take no virtual flag.
        /// </summary>
        internal static Dictionary<string, VoltageSensor> GetVoltageSensors(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            var dicReturn = new Dictionary<string, VoltageSensor>();

            foreach (var propertyInfo in type.GetProperties())
            {
                var key = propertyInfo.Name;
                var lValue = GetComponentNameFromKey(mapBase, key);

                var currentVoltageSensor = new VoltageSensor(eventAggregator, boardNumber, key, lValue);
                if (key != lValue)
                {
                    currentVoltageSensor.SetCanPublishEvents(true);
                }

                dicReturn.Add(lValue, currentVoltageSensor);
            }

            return dicReturn;
        }

        /// <summary>
        /// The single place where property names are translated; each builder calls it once per
        /// property, so changing how MapBase resolves a key changes both the dictionary keys and
        /// which models publish events.
        /// </summary>
        static string GetComponentNameFromKey(MapBase mapBase, string key)
        {
            return mapBase.GetMapItemValue(key);
        }
    }
}

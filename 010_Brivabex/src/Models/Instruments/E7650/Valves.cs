/*
 * Exposes the instrument's solenoid valves as named boolean properties over a shared component
 * set; each getter and setter looks up its solenoid by string name on every access. Refresh relies
 * on each public property name matching a component name. TurnOffAllValves works on the full
 * solenoid collection rather than on the named properties.
 */
using Belrador.MVVM.Utils.Reflection;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using System.Collections.Generic;
using System.Reflection;

namespace Brivabex.Models.Instruments.E7650
{
    internal class Valves : IValves7650, IValves16, IValves17
    {
        /// <summary>
        /// Holds no valve state of its own; every read and write goes through this component set.
        /// </summary>
        private readonly IUnicardComponents _UnicardComponents;

        internal Valves(
            IUnicardComponents components)
        {
            _UnicardComponents = components;
        }

        /// <summary>
        /// The name string is the only link to the hardware component, so it must match the name
        /// the component set uses.
        /// </summary>
        public bool BV1
        {
            get { return _UnicardComponents.GetSolenoid("BV1").Value; }
            set { _UnicardComponents.GetSolenoid("BV1").SetValue(value); }
        }

        public bool BV2
        {
            get { return _UnicardComponents.GetSolenoid("BV2").Value; }
            set { _UnicardComponents.GetSolenoid("BV2").SetValue(value); }
        }

        public bool BV3
        {
            get { return _UnicardComponents.GetSolenoid("BV3").Value; }
            set { _UnicardComponents.GetSolenoid("BV3").SetValue(value); }
        }

        public bool BV4
        {
            get { return _UnicardComponents.GetSolenoid("BV4").Value; }
            set { _UnicardComponents.GetSolenoid("BV4").SetValue(value); }
        }

        public bool IntStd
        {
            get { return _UnicardComponents.GetSolenoid("IntStd").Value; }
            set { _UnicardComponents.GetSolenoid("IntStd").SetValue(value); }
        }

        public bool LoopValve
        {
            get { return _UnicardComponents.GetSolenoid("LoopValve").Value; }
            set { _UnicardComponents.GetSolenoid("LoopValve").SetValue(value); }
        }

        public bool Pressurize
        {
            get { return _UnicardComponents.GetSolenoid("Pressurize").Value; }
            set { _UnicardComponents.GetSolenoid("Pressurize").SetValue(value); }
        }

        public bool Sample
        {
            get { return _UnicardComponents.GetSolenoid("Sample").Value; }
            set { _UnicardComponents.GetSolenoid("Sample").SetValue(value); }
        }

        public void Refresh()
        {
            // Each public property name the helper returns is passed on as a component name, so
            // every public property added here is also sent to RefreshComponent.
            PropertyInfo[] properties = ReflectionHelper.GetPublicProperties(GetType());

            foreach (PropertyInfo pi in properties)
                _UnicardComponents.RefreshComponent(pi.Name);
        }

        internal void TurnOffAllValves()
        {
            // Every solenoid the component set returns is set to false, including any that are not
            // exposed as a property here.
            IEnumerable<IComponentSetValue<bool>> valves = _UnicardComponents.GetSolenoids();
            foreach (IComponentSetValue<bool> sv in valves)
                sv.SetValue(false);
        }
    }
}

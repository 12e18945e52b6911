/*
 * Maps the E7016-family solenoids and two-position valves onto keyed Unicard components, with one
 * lookup per access. TurnOffAllValves works from the component set's solenoid list instead of the
 * four named properties. It clears any solenoid there, including ones not exposed here, and leaves
 * the two-position valves unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models
{
    /// <summary>
    /// This file holds the valves for the E7016CA2 and E7016C
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class Valves : IValves
    {
        /// <summary>
        /// Injected component set. Every property resolves its component here by string key.
        /// </summary>
        private readonly IUnicardComponents _UnicardComponents;

        internal Valves(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        #region Solenoids

        public bool Solenoid1
        {
            get { return _UnicardComponents.GetSolenoid("Solenoid1").Value; }
            set { _UnicardComponents.GetSolenoid("Solenoid1").SetValue(value); }
        }

        public bool Solenoid2
        {
            get { return _UnicardComponents.GetSolenoid("Solenoid2").Value; }
            set { _UnicardComponents.GetSolenoid("Solenoid2").SetValue(value); }
        }

        public bool Solenoid3
        {
            get { return _UnicardComponents.GetSolenoid("Solenoid3").Value; }
            set { _UnicardComponents.GetSolenoid("Solenoid3").SetValue(value); }
        }

        public bool Solenoid4
        {
            get { return _UnicardComponents.GetSolenoid("Solenoid4").Value; }
            set { _UnicardComponents.GetSolenoid("Solenoid4").SetValue(value); }
        }

        public void TurnOffAllValves()
        {
            // Writes false directly to each component, bypassing the Solenoid properties. Any
            // solenoid that GetSolenoids returns is cleared.
            foreach (var lComponent in _UnicardComponents.GetSolenoids())
            {
                lComponent.SetValue(false);
            }
        }


        #endregion Solenoids

        #region TwoPositionValves

        /// <summary>
        /// Two-position valve output named "TwoPosA".
        /// </summary>
        public bool TwoPosA
        {
            // Uses the key "TwoPosA". The E7032D model uses "TwoPositionA", so the two sets of
            // keys differ.
            get { return _UnicardComponents.GetTwoPosValve("TwoPosA").Value; }
            set { _UnicardComponents.GetTwoPosValve("TwoPosA").SetValue(value); }
        }

        public bool TwoPosB
        {
            get { return _UnicardComponents.GetTwoPosValve("TwoPosB").Value; }
            set { _UnicardComponents.GetTwoPosValve("TwoPosB").SetValue(value); }
        }

        #endregion TwoPositionValves
    }
}

/*
 * Drives two named LED outputs through the shared component set, looking each one up by key on
 * every get and set. TurnOffAllLEDs clears both outputs through their setters.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// This file holds the LEDs for the E7032D
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class E7032DLEDs : I7032DLEDs
    {
        private readonly IUnicardComponents _UnicardController;

        public E7032DLEDs(IUnicardComponents unicardController)
        {
            _UnicardController = unicardController;
        }

        #region E7032DLEDs

        public bool IsSequenceRunning
        {
            get { return _UnicardController.GetLED("IsSequenceRunning").Value; }
            set { _UnicardController.GetLED("IsSequenceRunning").SetValue(value); }
        }

        public bool IsPressurizingCanister
        {
            get { return _UnicardController.GetLED("IsPressurizingCanister").Value; }
            set { _UnicardController.GetLED("IsPressurizingCanister").SetValue(value); }
        }

        /// <summary>
        /// Internal, so only code in this assembly can call it. Each assignment does its own lookup
        /// and write.
        /// </summary>
        internal void TurnOffAllLEDs()
        {
            IsSequenceRunning = false;
            IsPressurizingCanister = false;
        }

        #endregion E7032DLEDs
    }
}

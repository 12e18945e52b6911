/*
 * Payload for TrayOptionChangedEvent that reports the trays in slots A and B together. The setters
 * are private, so values come only from the two-argument constructor.
 */
using System;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;

namespace Belrador.Instruments.AutoSamplers.E7650.Events
{
    /// <summary>
    /// Defines the TrayOptionChangedEvent Event.
    /// </summary>
    public class TrayOptionChangedEvent : Prism.Events.PubSubEvent<TrayOptionChangedEventArgs>
    {
    }

    public class TrayOptionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves both slots at the enum default, TrayOptions.None.
        /// </summary>
        public TrayOptionChangedEventArgs() : base() { }
        public TrayOptionChangedEventArgs(TrayOptions trayA, TrayOptions trayB) : base()
        {
            TrayA = trayA;
            TrayB = trayB;
        }

        public TrayOptions TrayA { get; private set; }
        public TrayOptions TrayB { get; private set; }
    }
}

/*
 * Raises SafetyTripped, passing SafetyEventArgs from Belrador.SLX.Events.
 */
using System;
using Belrador.SLX.Events;

namespace Belrador.SL2.Interfaces
{
    internal interface INotifySafetyTripped
    {
        event EventHandler<SafetyEventArgs> SafetyTripped;
    }
}

/*
 * Drives an on/off output as a bool unicard component that also publishes a SolenoidEvent when it
 * is set through IComponentSetValue<bool>.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class LED : UnicardComponent<LEDEvent, LEDEventArgs, Boolean>, IComponentSetValue<bool>
    {
        #region Constructor

        public LED(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion

        /// <summary>
        /// This is an explicit implementation, so a call on an LED-typed reference uses the base
        /// SetValue and skips the solenoid publish. The extra event goes out only when the base
        /// returns true.
        /// </summary>
        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            var ret = base.SetValue(value);

            if (ret)
            {
                EventAggregator?.GetEvent<SolenoidEvent>().Publish(new SolenoidEventArgs(value, BoardNumber, Name, Key));
            }

            return ret;
        }
    }
 }

/*
 * Boolean payload shared by the fixed C, fixed D and fixed-config events; the cast on null selects
 * the base overload that takes a string name.
 */
using Belrador.MVVM.Events;
namespace Belrador.Instruments.AutoSamplers.E7650.Events
{
    public class IsFixedEnabledEventArgs : GenericChangedEventArgs<bool>
    {
        public IsFixedEnabledEventArgs() { }

        public IsFixedEnabledEventArgs(bool value) 
            : base(value, (string)null) { }
    }
}

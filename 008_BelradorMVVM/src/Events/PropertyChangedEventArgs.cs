/*
 * Adds the IPropertyChangedEventArgs interface to the framework property-change arguments; the
 * parameterless constructor uses an empty name, the other the calling member's name.
 */
using System;
using System.Runtime.CompilerServices;

namespace Belrador.MVVM.Events
{
    [System.Diagnostics.DebuggerStepThrough]
    public class PropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs, IPropertyChangedEventArgs
    {
        public PropertyChangedEventArgs()
            : base(String.Empty)
        {

        }
        public PropertyChangedEventArgs([CallerMemberName]string propertyName = null)
            : base(propertyName)
        {

        }
    }
}

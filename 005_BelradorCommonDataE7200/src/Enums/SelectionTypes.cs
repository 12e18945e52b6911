/*
 * Lists four selection modes, from None = 0 to StartTime = 3.
 */
using System;

namespace Belrador.Common.Data.E7200.Enums
{
    public enum SelectionTypes : Int32
    {
        None = 0, All = 1, InjectTime = 2, StartTime = 3 
    }
}

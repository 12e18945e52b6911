using System.Collections.Generic;
using Belrador.MVVM.Events;

namespace Belrador.SLX.Events.Base
{
    /// <summary>
    /// A state combined over several boards (Value), with each board's own state.
    /// </summary>
    public abstract class MultiUnicardEventArgs<TUnicard> : GenericChangedEventArgs<bool>
    {
        public MultiUnicardEventArgs()
        {
            Unicards = new List<TUnicard>();
        }

        public MultiUnicardEventArgs(bool value, List<TUnicard> unicards)
            : base(value, null, null)
        {
            Unicards = unicards;
        }

        public List<TUnicard> Unicards { get; }
    }
}

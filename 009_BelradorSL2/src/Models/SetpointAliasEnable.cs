/*
 * Binds ComponentValue to SetpointAliasEnabledEvent and its args with a bool value; it adds only a
 * constructor that forwards its arguments to the base.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class SetpointAliasEnable : ComponentValue<SetpointAliasEnabledEvent, SetpointAliasEnabledEventArgs, bool>
    {
        #region Constructor

        public SetpointAliasEnable(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion
    }
}

/*
 * Binds ComponentValue to SetpointAliasEvent and its args with a double value; it adds only a
 * constructor that forwards to the base.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class SetpointAlias : ComponentValue<SetpointAliasEvent, SetpointAliasEventArgs, double>
    {
        #region Constructor

        public SetpointAlias(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion
    }
 }

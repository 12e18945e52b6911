/*
 * An int-valued unicard component tied to MultiPositionValveEvent; from UnicardComponent it also
 * gets a DisplayName component and the IsVirtualComponent flag.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class MultiPositionValve : UnicardComponent<MultiPositionValveEvent, MultiPositionValveEventArgs, int>
    {
        #region Constructor

        public MultiPositionValve(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion
    }
 }

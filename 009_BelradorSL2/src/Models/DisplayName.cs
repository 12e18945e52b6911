/*
 * Holds a component's display text as a string value. The constructor stores the given name first
 * and only then calls SetCanPublishEvents(true).
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class DisplayName : ComponentValue<DisplayNameEvent, DisplayNameEventArgs, string>
    {
        #region Constructor

        public DisplayName(IEventAggregator eventAggregator, byte boardNumber, string key, string name) :base(eventAggregator, boardNumber, key, name)
        {
            SetValue(name);

            SetCanPublishEvents(true);
        }
        #endregion
    }
}

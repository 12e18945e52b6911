/*
 * A navigation button for the left nav bar with no members of its own; its constructor passes the
 * event aggregator and its parameters unchanged to LeftNavButtonBase.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation {
    public sealed class LeftNavNavigation<TView> : LeftNavButtonBase<TView> {
        #region Constructors

        public LeftNavNavigation(
            IEventAggregator eventAggregator,
            ILeftNavButtonParameters<TView> parameters)
            : base(eventAggregator, parameters) {
        }

        #endregion
    }
}

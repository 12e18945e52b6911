/*
 * A view-toggle button for the left nav bar: when the base reports a change of selection, it runs
 * the command stored in its LeftNavViewToggleParameters, passing the new IsSelected value as the
 * command parameter.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.ViewToggle {
    public sealed class LeftNavViewToggle<TView> : LeftNavButtonBase<TView> {
        #region Public Properties

        public ICommand Command => (Parameters as LeftNavViewToggleParameters<TView>).Command;

        #endregion

        #region Constructors

        public LeftNavViewToggle(IEventAggregator eventAggregator, ILeftNavButtonParameters<TView> parameters) : base(eventAggregator, parameters) { }

        #endregion     

        #region Protected Methods

        // Executes the command when our IsSelected property changes.
        protected override void OnIsSelectedChanged() {
            // Command is null for toggles built without one, and then nothing runs. CanExecute is
            // not consulted before Execute.
            Command?.Execute(IsSelected);
        }

        #endregion
    }
}

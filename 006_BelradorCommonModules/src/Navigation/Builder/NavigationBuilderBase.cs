/*
 * Defines a fixed build order for navigation. Build runs seven abstract steps in sequence and ends
 * with Finish, so a subclass supplies each step while the base class controls the order.
 */
namespace Belrador.Common.Modules.Navigation.Builder
{
    public abstract class NavigationBuilderBase
    {
        #region Methods

        #region Public

        public void Build()
        {
            // Subclasses can rely on this order: each step runs only after every step above it has
            // returned.
            BuildTopNavBarViewModel();
            BuildViewModelMap();
            BuildProcessMap();
            BuildLeftNavBarMap();
            BuildLeftNavBarViewModel();
            BuildTabControlViewModel();
            Finish();
        }

        #endregion Public

        #region Protected

        protected abstract void Finish();
        protected abstract void BuildLeftNavBarMap();
        protected abstract void BuildLeftNavBarViewModel();
        protected abstract void BuildProcessMap();
        protected abstract void BuildTabControlViewModel();
        protected abstract void BuildTopNavBarViewModel();
        protected abstract void BuildViewModelMap();

        #endregion Protected

        #endregion Methods
    }
}

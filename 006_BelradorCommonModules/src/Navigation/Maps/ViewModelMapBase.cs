using System.Linq;
using Belrador.Common.Modules.Map.Base;

namespace Belrador.Common.Modules.Navigation.Maps
{
    // Usage:  The focus here is to house view model type instances.
    // Create a class that derives from this one.  Name it ViewModelMap.
    // Define an enum that encompasses all of the Views.
    // Build the map in that class constructor.
    // Build any additional getters.
    // Interface execution with the enum's underlying type.
    public abstract class ViewModelMapBase<TView> : GenericMapBase<TView, object>
    {
        #region Constructors

        public ViewModelMapBase()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Fetches the view model stored for the given view key, cast to TViewModel.
        /// </summary>
        public TViewModel GetViewModel<TViewModel>(TView view) where TViewModel : class
        {
            return GetMapItem<TViewModel>(view);
        }

        /// <summary>
        /// Fetches a view model by its type alone, without a key.
        /// </summary>
        public TViewModel GetViewModel<TViewModel>() where TViewModel : class
        {
            return GetMapItem<TViewModel>();
        }

        #endregion Methods
    }
}

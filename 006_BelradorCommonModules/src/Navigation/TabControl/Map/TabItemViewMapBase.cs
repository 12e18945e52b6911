/*
 * Base for maps that store tab-item parameters keyed by view on top of GenericMapBase. Subclasses
 * register each view through MapViewToTabItem, which derives the template name from the view.
 */
using Belrador.Common.Modules.Map.Base;

using Prism.Mvvm;


using Belrador.Common.Modules.Navigation.TabControl.Enums;
using Belrador.Common.Modules.Navigation.TabControl.Item;

namespace Belrador.Common.Modules.Navigation.TabControl.Map
{
    /// <summary> 
    /// Map base for the application. 
    /// </summary>
    public abstract class TabItemViewMapBase<TView> : GenericMapBase<TView, ITabItemParameters<TView>>
    {
        /// <summary> 
        /// Default constructor. 
        /// </summary>
        public TabItemViewMapBase()
        {

        }

        protected void MapViewToTabItem(TView view, ViewType viewType = ViewType.TabItem)
        {
            // The template name is the view's ToString plus "Template": an enum view value
            // Settings gives "SettingsTemplate". A null view throws here.
            AddMapItem(view, new TabItemParameters<TView>(view: view, viewType: viewType, templateName: $"{view.ToString()}Template"));
        }


        /// <summary>
        /// Hides the base AddMapItem and only forwards to it, so only the parameter type is
        /// narrowed.
        /// </summary>
        private void AddMapItem(TView key, ITabItemParameters<TView> value)
        {
            base.AddMapItem(key, value);
        }
    }
}

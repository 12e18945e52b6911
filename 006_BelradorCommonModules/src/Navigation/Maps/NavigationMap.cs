using System;
using System.Collections.Generic;
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Navigation.Button.Base;

namespace Belrador.Common.Modules.Navigation.Maps
{
    // Usage:  The focus here is to house view names.
    // Create a class that derives from this one.  Name it NavMap.
    // Define an enum that encompasses all of the views.
    // Build the map in that class constructor.
    // Build any additional getters.
    // Interface execution with the enum's underlying type.
    public sealed class NavigationMap<TView> : GenericMapBase<TView, List<Guid>>
    {
        #region Constructors

        /// <summary>
        /// There is one instance per closed TView type. It is created once by the static
        /// constructor and exposed through Instance.
        /// </summary>
        static NavigationMap()
        {
            Instance = new NavigationMap<TView>();
        }

        /// <summary>
        /// The constructor is private so that Instance is the only map for each TView.
        /// </summary>
        private NavigationMap()
        {
        }

        #endregion Constructors

        #region Properties

        public static NavigationMap<TView> Instance
        {
            get;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Records that a navigation button leads to the view in NavigatesTo. Each view collects
        /// the UniqueIds of all buttons that target it.
        /// </summary>
        internal void AddNavigationItem(INavButtonParameters<TView> parameters)
        {
            // The first button for a view creates its list. Later buttons are appended to that
            // same list.
            if(ContainsKey(parameters.NavigatesTo))
            {
                List<Guid> navgiationItemsUuIds = this[parameters.NavigatesTo];
                // A UniqueId that is already present is skipped, so registering the same button
                // twice leaves a single entry.
                if(navgiationItemsUuIds.Contains((parameters.UniqueId)))
                    return;
                navgiationItemsUuIds.Add(parameters.UniqueId);
            }
            else
                AddMapItem(parameters.NavigatesTo, new List<Guid>() { parameters.UniqueId });
        }

        #endregion Methods
    }
}

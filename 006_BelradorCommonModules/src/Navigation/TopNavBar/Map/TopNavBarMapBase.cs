using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Navigation.Button.Base;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.Utils;
using System;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Map
{
    /// <summary>
    /// Abstract class defining behavior for a simple TopNavBar Map.
    /// Key = XamlUniqueName, Value = TopNavButtonDefinition object
    /// </summary>
    /// <typeparam name="TView"></typeparam>
    public abstract class TopNavBarMapBase<TView> : GenericMapBase<string, ITopNavButtonParameters<TView>>
    {
        /// <summary>
        /// Running position counter shared by every Add and Register method; each registration
        /// takes the current value and then increments it, so buttons are numbered 0, 1, 2 in the
        /// order the subclass registers them. Reordering the calls in a subclass changes every
        /// later button's index.
        /// </summary>
        int _Index;

        /// <summary>
        /// This constructor can never be called directly, as the class is abstract.
        /// </summary>
        public TopNavBarMapBase() : base() { }

        /// <summary>
        /// Returns the <see cref="Guid"/> of the button given the <see cref="TopNavButtonType"/> (this avoids hard coding the names of each button). 
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <returns>The <see cref="Guid"/> of the button</returns>
        internal Guid GetButtonId(TopNavButtonType topNavButton)
        {
            // SingleOrDefault throws if two registered buttons share the same TopNavButtonType.
            // When none matches, it returns null for the reference-typed parameters, and reading
            // UniqueId then throws NullReferenceException rather than returning Guid.Empty.
            // Header-only buttons may share one button type, so they should be looked up by name
            // instead.
            return Values.SingleOrDefault(q => q.TopNavButtonType == topNavButton).UniqueId;
        }

        /// <summary>
        /// Returns the <see cref="Guid"/> associated with the given button map key.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal Guid GetButtonId(string name)
        {
            // The name must be a key already added to the map: the enum name for image buttons, or
            // the uniqueName string for header-only buttons. Looking up any other name fails in
            // the base map's indexer.
            return this[name].UniqueId;
        }

        /// <summary>
        /// Image buttons are keyed by the enum's ToString(). For example, registering
        /// TopNavButtonType.HeaderOnly would produce the key "HeaderOnly", so each enum value can
        /// be registered at most once as a key. A duplicate is handled by whatever rule the base
        /// map applies.
        /// </summary>
        private void AddMapItem(TopNavButtonType key, ITopNavButtonParameters<TView> value)
        {
            string nameKey = key.ToString();
            AddMapItem(nameKey, value);
        }

        /// <summary>
        /// Header-only buttons pass a caller-chosen string here. That string shares its key space
        /// with the enum names, so a uniqueName equal to an enum member's name collides with that
        /// image button's key.
        /// </summary>
        private void AddMapItem(string key, ITopNavButtonParameters<TView> value)
        {
            base.AddMapItem(key, value);
        }



        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: BitmapImage</i> <br/>
        /// <i>Button Behavior: </i>Standard, no hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="navigatesTo"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddBitmapButtonViewNavigation(TopNavButtonType topNavButton, TView navigatesTo, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            // The index is consumed before the button is stored. If the factory or either add call
            // throws, the counter has still advanced, which leaves a gap in the numbering.
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.BitmapImage.NavigatesToView(topNavButton, _Index++, navigatesTo, isLastButton, isSelectedByDefault);
            // View-navigating buttons are first registered with the global NavigationMap singleton
            // and then added to this map. If the second add fails, the button stays in the global
            // map.
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }

        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: BitmapImage</i> <br/>
        /// <i>Button Behavior: </i>Standard, with hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="navigatesTo"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddBitmapButtonViewNavigationWithHideBehavior(TopNavButtonType topNavButton, TView navigatesTo, IHideBehaviorMonitor hideBehaviorMonitor, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.BitmapImage.NavigatesToViewWithHideBehavior(topNavButton, _Index++, navigatesTo, hideBehaviorMonitor, isLastButton, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }



        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> BitmapImage<br/>
        /// <i>Button Behavior:</i> No hide behavior<br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddBitmapButtonParentOfLeftNav(TopNavButtonType topNavButton, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            // Parent-of-left-nav buttons have no view, so they are never added to NavigationMap.
            // They still consume an index, so they keep their place in the button order.
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.BitmapImage.ParentOfLeftNav(topNavButton, _Index++, isLastButton, isSelectedByDefault);
            AddMapItem(topNavButton, navButton);
        }

        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> BitmapImage<br/>
        /// <i>Button Behavior:</i> With hide behavior <br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddBitmapButtonParentOfLeftNavWithHideBehavior(TopNavButtonType topNavButton, IHideBehaviorMonitor hideBehaviorMonitor, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.BitmapImage.ParentOfLeftNavWithHideBehavior(topNavButton, _Index++, hideBehaviorMonitor, isLastButton, isSelectedByDefault);
            AddMapItem(topNavButton, navButton);
        }



        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>VectorImage<br/>
        /// <i>Button Behavior: </i>Standard, no hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="navigatesTo"></param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddVectorButtonViewNavigation(TopNavButtonType topNavButton, TView navigatesTo, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.NavigatesToView(topNavButton, _Index++, navigatesTo, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }

        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>VectorImage<br/>
        /// <i>Button Behavior: </i>Standard, with hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="navigatesTo"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddVectorButtonViewNavigationWithHideBehavior(TopNavButtonType topNavButton, TView navigatesTo, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.NavigatesToViewWithHideBehavior(topNavButton, _Index++, navigatesTo, hideBehaviorMonitor, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }



        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> VectorImage<br/>
        /// <i>Button Behavior:</i> No hide behavior<br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddVectorButtonParentOfLeftNav(TopNavButtonType topNavButton, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.ParentOfLeftNav(topNavButton, _Index++, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            AddMapItem(topNavButton, navButton);
        }

        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> VectorImage<br/>
        /// <i>Button Behavior:</i> With hide behavior <br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddVectorButtonParentOfLeftNavWithHideBehavior(TopNavButtonType topNavButton, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1 = null, string headerLine2 = null, bool isLastButton = false, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.ParentOfLeftNavWithHideBehavior(topNavButton, _Index++, hideBehaviorMonitor, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            AddMapItem(topNavButton, navButton);
        }



        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(string, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>None<br/>
        /// <i>Button Behavior: </i>Standard, no hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <param name="navigatesTo"></param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="hideSeparator"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddHeaderOnlyButtonViewNavigation(string uniqueName, TView navigatesTo, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
        {
            // Header-only buttons are keyed by uniqueName rather than by button type. This lets
            // several text-only buttons exist without each needing its own enum value.
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.HeaderOnly.NavigatesToView(uniqueName, _Index++, navigatesTo, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(uniqueName, navButton);
        }

        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(string, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>None<br/>
        /// <i>Button Behavior: </i>Standard, with hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <param name="navigatesTo"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="hideSeparator"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddHeaderOnlyButtonViewNavigationWithHideBehavior(string uniqueName, TView navigatesTo, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.HeaderOnly.NavigatesToViewWithHideBehavior(uniqueName, _Index++, navigatesTo, hideBehaviorMonitor, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(uniqueName, navButton);
        }



        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> None<br/>
        /// <i>Button Behavior:</i> No hide behavior<br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="hideSeparator"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddHeaderOnlyButtonParentOfLeftNav(string uniqueName, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.HeaderOnly.ParentOfLeftNav(uniqueName, _Index++, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);
            AddMapItem(uniqueName, navButton);
        }

        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> None<br/>
        /// <i>Button Behavior:</i> With hide behavior <br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="hideSeparator"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void AddHeaderOnlyButtonParentOfLeftNavWithHideBehavior(string uniqueName, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1, string headerLine2 = null, bool hideSeparator = true, bool isSelectedByDefault = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.HeaderOnly.ParentOfLeftNavWithHideBehavior(uniqueName, _Index++, hideBehaviorMonitor, headerLine1, headerLine2, hideSeparator, isSelectedByDefault);
            AddMapItem(uniqueName, navButton);
        }



        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> BitmapImage<br/>
        /// <i>Button Behavior:</i> No hide behavior<br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void RegisterButton(TopNavButtonType topNavButton, bool isSelectedByDefault = false, bool isLastButton = false)
        {
            // This does the same as AddBitmapButtonParentOfLeftNav, but the two flags are taken in
            // reverse order: isSelectedByDefault first, then isLastButton. Positional callers must
            // follow this overload's order, not the factory's.
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.BitmapImage.ParentOfLeftNav(topNavButton, _Index++, isLastButton, isSelectedByDefault);
            AddMapItem(topNavButton, navButton);
        }

        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> VectorImage<br/>
        /// <i>Button Behavior:</i> No hide behavior<br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void RegisterButton(TopNavButtonType topNavButton, string headerLine1, string headerLine2 = null, bool isSelectedByDefault = false, bool isLastButton = false)
        {
            // The factory is still passed isLastButton before isSelectedByDefault, the reverse of
            // this method's parameter order. Named arguments avoid swapping them by mistake.
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.ParentOfLeftNav(topNavButton, _Index++, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            AddMapItem(topNavButton, navButton);
        }


        /// <summary>
        /// Convenience method that allows for the creation of a <see cref="ITopNavButtonParameters{TView}"/> object that behaves as normal, but does not have an associated <see cref="TView"/>, 
        /// but instead becomes the parent of some associated left nav buttons. <br/><br/>
        /// <i>Image Type:</i> VectorImage<br/>
        /// <i>Button Behavior:</i> With hide behavior<br/>
        /// <i>Button Type:</i> Parent of <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isLastButton"></param>
        /// <param name="isSelectedByDefault"></param>
        protected void RegisterButton(TopNavButtonType topNavButton, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1, string headerLine2 = null, bool isSelectedByDefault = false, bool isLastButton = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.ParentOfLeftNavWithHideBehavior(topNavButton, _Index++, hideBehaviorMonitor, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            AddMapItem(topNavButton, navButton);
        }


        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>BitmapImage<br/>
        /// <i>Button Behavior: </i>Standard, no hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="view"></param>
        /// <param name="isSelectedByDefault"></param>
        /// <param name="isLastButton"></param>
        protected void RegisterButtonToView(TopNavButtonType topNavButton, TView view, bool isSelectedByDefault = false, bool isLastButton = false)
        {
            // Same button as AddBitmapButtonViewNavigation, but with the two optional flags in
            // reversed order. It shares the same index counter as the other methods.
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.BitmapImage.NavigatesToView(topNavButton, _Index++, view, isLastButton, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }

        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>VectorImage<br/>
        /// <i>Button Behavior: </i>Standard, no hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="view"></param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isSelectedByDefault"></param>
        /// <param name="isLastButton"></param>
        protected void RegisterButtonToView(TopNavButtonType topNavButton, TView view, string headerLine1, string headerLine2 = null, bool isSelectedByDefault = false, bool isLastButton = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.NavigatesToView(topNavButton, _Index++, view, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }


        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>BitmapImage<br/>
        /// <i>Button Behavior: </i>Standard, with hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="view"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="isSelectedByDefault"></param>
        /// <param name="isLastButton"></param>
        protected void RegisterButtonToView(TopNavButtonType topNavButton, TView view, IHideBehaviorMonitor hideBehaviorMonitor, bool isSelectedByDefault = false, bool isLastButton = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.BitmapImage.NavigatesToViewWithHideBehavior(topNavButton, _Index++, view, hideBehaviorMonitor, isLastButton, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }

        /// <summary>
        /// Convenience method extension of <see cref="AddMapItem(TopNavButtonType, ITopNavButtonParameters{TView})"/> that creates the <see cref="TView"/> used as a <see cref="NavigationItem"/>
        /// via the <see cref="NavigationMap{T}.AddNavigationItem(NavButtonBase{T})"/> method. <br/><br/>
        /// <i>Image Type: </i>VectorImage<br/>
        /// <i>Button Behavior: </i>Standard, with hide behavior<br/>
        /// <i>Button Type: </i>Non-Parent, no associated left <see cref="Navigation.LeftNavBar.LeftNavBarBase"/>
        /// </summary>
        /// <param name="topNavButton"></param>
        /// <param name="view"></param>
        /// <param name="hideBehaviorMonitor">The <see cref="IHideBehaviorMonitor"/> object that will monitor the current state of the hide.</param>
        /// <param name="headerLine1"></param>
        /// <param name="headerLine2"></param>
        /// <param name="isSelectedByDefault"></param>
        /// <param name="isLastButton"></param>
        protected void RegisterButtonToView(TopNavButtonType topNavButton, TView view, IHideBehaviorMonitor hideBehaviorMonitor, string headerLine1, string headerLine2 = null, bool isSelectedByDefault = false, bool isLastButton = false)
        {
            var navButton = TopNavButtonParametersFactory<TView>.CreateParameters.VectorImage.NavigatesToViewWithHideBehavior(topNavButton, _Index++, view, hideBehaviorMonitor, headerLine1, headerLine2, isLastButton, isSelectedByDefault);
            NavigationMap<TView>.Instance.AddNavigationItem(navButton);
            AddMapItem(topNavButton, navButton);
        }
    }
}

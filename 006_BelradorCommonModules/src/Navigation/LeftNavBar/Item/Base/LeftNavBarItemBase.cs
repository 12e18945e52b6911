/*
 * Keeps a left navigation bar item's visibility tied to one or more parent nav buttons: the item
 * is shown only while every parent is both visible and selected. SetNavigationParents stores the
 * parents, subscribes to each parent's PropertyChanged and evaluates the rule at once. Every later
 * change of any parent property evaluates it again. The hide flag is set or cleared before
 * SetIsVisible is called, because the SetIsVisible override reads it and forces false while it is
 * set. Dispose removes the handlers from the parents.
 */
using System.Linq;
using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
  public abstract class LeftNavBarItemBase : NavBarItemBase, ILeftNavBarItem
  {
    #region Constructors

    public LeftNavBarItemBase(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters) : base(eventAggregator, parameters)
    {
    }

    #endregion

    #region Public Properties

    public LeftNavItemType LeftNavItemType
    {
      get { return Parameters.LeftNavItemType; }
    }

    public IEnumerable<Guid> NavigationParentIds
    {
      get { return Parameters.NavigationParentIds; }
    }

    #endregion

    #region Protected Properties

    protected bool IsHiddenDueToNavigationParentState { get; private set; }

    protected IEnumerable<INavButton> NavigationParents { get; private set; }

    protected ILeftNavBarItemParameters Parameters
    {
      get { return base.Parameters as ILeftNavBarItemParameters; }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Reacts to a change of any property, not only IsVisible or IsSelected, so every parent
    /// notification triggers a full re-check.
    /// </summary>
    protected virtual void NavigationParent_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      UpdateVisibilityFromNavigationParentState();
    }

    /// <summary>
    /// Any visibility request is overruled while parent state hides the item. With the flag set,
    /// SetIsVisible(true) reaches the base as false.
    /// </summary>
    protected override void SetIsVisible(bool value)
    {
      var newValue = value;
      if (IsHiddenDueToNavigationParentState) newValue = false;
      base.SetIsVisible(newValue);
    }

    #endregion

    public void SetNavigationParent(INavButton parent)
    {
      SetNavigationParents(new List<INavButton> {parent});
    }

    public void SetNavigationParents(IEnumerable<INavButton> parents)
    {
      // A null or empty collection is rejected here, so the All check in
      // UpdateVisibilityFromNavigationParentState never runs over an empty set.
      if (parents == null || !parents.Any()) throw new ArgumentNullException("parent", "INavButton parent cannot be null");
      NavigationParents = parents;
      // Visibility is evaluated here from the current parent state, and again whenever a parent raises
      // PropertyChanged.
      SubscribeToNavigationParentPropertyChanged();
      UpdateVisibilityFromNavigationParentState();
    }

    #region Private Methods

    private void HideButtonDueToNavigationParentState()
    {
      // The flag is set first so that the SetIsVisible override and any later visibility request
      // keep the item hidden.
      IsHiddenDueToNavigationParentState = true;

      if (!IsVisible) return;

      SetIsVisible(false);
    }

    private void ShowButtonDueToNavigationParentState()
    {
      // The flag must be cleared before SetIsVisible(true), or the override would turn the true
      // back into false.
      IsHiddenDueToNavigationParentState = false;

      if (IsVisible) return;

      SetIsVisible(true);
    }

    private void SubscribeToNavigationParentPropertyChanged()
    {
      if (NavigationParents == null) return;
      foreach (var navigationParent in NavigationParents)
      {
        navigationParent.PropertyChanged += NavigationParent_PropertyChanged;  
      }
    }

    private void UnsubscribeFromNavigationParentPropertyChanged()
    {
      if (NavigationParents == null) return;
      foreach (var navigationParent in NavigationParents)
      {
        navigationParent.PropertyChanged -= NavigationParent_PropertyChanged;  
      }
    }

    private void UpdateVisibilityFromNavigationParentState()
    {
      // Example: with two parents, one visible and selected and the other visible but not
      // selected, the check fails and the item is hidden.
      if (NavigationParents.All(q => q.IsVisible && q.IsSelected))
        ShowButtonDueToNavigationParentState();
      else
        HideButtonDueToNavigationParentState();
    }

    #endregion

    #region Disposing

    private bool _Disposed;

    protected override void Dispose(bool disposing)
    {
      // A second Dispose call returns here, so handlers are removed and base disposal runs only
      // once.
      if (_Disposed) return;

      if (disposing)
      {
        // Free your managed resources here.
        UnsubscribeFromNavigationParentPropertyChanged();
      }

      base.Dispose(disposing);

      _Disposed = true;
    }

    #endregion
  }
}

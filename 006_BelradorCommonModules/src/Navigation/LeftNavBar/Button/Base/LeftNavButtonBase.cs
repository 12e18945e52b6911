/*
 * Left navigation bar variant of the grouped, visibility-aware button. Selection goes through
 * SetIsSelected, a sibling becoming selected deselects this one, and each change is published with
 * the button's UniqueId. Unlike NavButtonBase, the refusal to deselect the last selected button
 * applies only to grouped buttons that cannot toggle. A sibling change does not trigger the
 * default reselection check. A deselection caused by a hidden navigation parent keeps the
 * remembered selection. Dispose detaches the sibling handlers and disposes the publisher before
 * disposing the base.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Belrador.Common.Modules.Navigation.Button;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
    using Prism.Events;

    public abstract class LeftNavButtonBase<TView>
        : LeftNavBarItemBase
        , ILeftNavButton
        , INavButtonGroup
        , ILeftNavButtonParameters<TView>
    {
        private IEnumerable<INavButton> _ButtonGroup;
        private IEnumerable<INavButton> _ButtonGroupOmittingSelf;
        private bool _IsSelected;
        private NavButtonIsSelectedPublisher _IsSelectedPublisher;
        private bool _WasSelected;
        private bool _Disposed;

        public LeftNavButtonBase(IEventAggregator eventAggregator, ILeftNavButtonParameters<TView> parameters)
            : base(eventAggregator, parameters)
        {
            _WasSelected = IsSelectedByDefault;

            _IsSelectedPublisher = new NavButtonIsSelectedPublisher(
                                                                    base.EventAggregator,
                                                                    UniqueId);
        }

        public bool CanToggle => Parameters.CanToggle;

        public Guid GroupId => Parameters.GroupId;

        public bool HasGroup => Parameters.HasGroup;

        public bool IsSelected
        {
            get => _IsSelected;
            set => SetIsSelected(value);
        }

        public bool IsSelectedByDefault => Parameters.IsSelectedByDefault;

        public TView NavigatesTo => Parameters.NavigatesTo;

        /// <summary>
        /// The as cast yields null if the base parameters are not
        /// ILeftNavButtonParameters&lt;TView&gt;, and the properties above would then throw.
        /// </summary>
        protected ILeftNavButtonParameters<TView> Parameters => base.Parameters as ILeftNavButtonParameters<TView>;

        public override void Refresh()
        {
            base.Refresh();

            _IsSelectedPublisher.RaiseIsSelected(IsSelected);

            // Raising PropertyChanged for IsSelected makes bindings re-read the value. It also
            // makes subscribed siblings deselect themselves while this button is selected.
            RaisePropertyChanged(nameof(IsSelected));
        }

        public void SetButtonGroup(IEnumerable<INavButton> buttonGroup)
        {
            _ButtonGroup = buttonGroup ??
                           throw new ArgumentNullException(
                               nameof(buttonGroup),
                               "button group cannot be null");

            // Filtering by UniqueId lets the passed group include this button; any entry sharing
            // its id is dropped as well.
            _ButtonGroupOmittingSelf = _ButtonGroup.Where(
                                                          q =>
                                                              q.UniqueId != UniqueId)
                                                   .ToList();

            SubscribeToGroupButtonPropertyChanged();
        }

        private void DelayedCheckForNoButtonsSelected()
        {
            // The check runs about 200 ms later, outside the visibility change being handled.
            Task.Delay(200).ContinueWith(
                (_) => SelectIfNoButtonsSelected());
        }

        private void Deselect()
        {
            if (IsSelected)
            {
                IsSelected = false;
            }
        }

        /// <summary>
        /// Example: a selected, visible, grouped button with CanToggle false and no selected
        /// sibling refuses deselection. With CanToggle true, without a group, or while hidden, it
        /// can be cleared even if nothing else is selected. Short-circuiting means the sibling list
        /// is read only for grouped, non-toggling buttons.
        /// </summary>
        private bool GetCannotDeselect()
        {
            if (!IsSelected)
            {
                return true;
            }

            if (!IsVisible)
            {
                return false;
            }

            if (!CanToggle &&
                HasGroup &&
                _ButtonGroupOmittingSelf.Any(
                                             q =>
                                                 q.IsSelected)
                == false)
            {
                return true;
            }

            return false;
        }

        private void GroupButton_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            var item = sender as INavButton;

            // Only a sibling that is now selected turns this one off. GetCannotDeselect allows it,
            // because it sees that sibling selected.
            if (item.IsSelected)
            {
                IsSelected = false;
            }
        }

        protected override void OnIsVisibleChanged()
        {
            UpdateIsSelectedOnIsVisibleChanged();
        }

        private void RaiseIsSelectedChanged(bool value)
        {
            OnIsSelectedChanged();

            _IsSelectedPublisher?.RaiseIsSelected(value);
        }

        protected virtual void OnIsSelectedChanged()
        {
        }

        private void SelectIfNoButtonsSelected()
        {
            if (_ButtonGroup == null)
            {
                return;
            }

            // The group may include this button, so the check selects only when no member at all
            // is selected, and SetIsSelected still ignores it while hidden.
            if (_ButtonGroup.Any(
                                 q =>
                                     q.IsSelected) ==
                false)
            {
                IsSelected = true;
            }
        }

        private void SelectIfWasSelected()
        {
            if (IsSelected == false && _WasSelected)
            {
                IsSelected = true;
            }

            if (IsSelectedByDefault)
            {
                DelayedCheckForNoButtonsSelected();
            }
        }

        /// <summary>
        /// The checks run in order: an unchanged value returns, selecting a hidden button is
        /// ignored, and a refused deselection is ignored. SetProperty then raises PropertyChanged
        /// before _WasSelected is updated and the event is published.
        /// </summary>
        private void SetIsSelected(bool value)
        {
            if (value == _IsSelected)
            {
                return;
            }

            if (value && !IsVisible)
            {
                return;
            }

            if (!value && GetCannotDeselect())
            {
                return;
            }

            if (SetProperty(
                            ref _IsSelected,
                            value))
            {
                UpdateWasSelected(value);

                RaiseIsSelectedChanged(value);
            }
        }

        private void SubscribeToGroupButtonPropertyChanged()
        {
            _ButtonGroupOmittingSelf?.ToList()
                                    .ForEach(
                                             q => q.PropertyChanged += GroupButton_PropertyChanged);
        }

        private void UnsubscribeFromGroupButtonPropertyChanged()
        {
            _ButtonGroupOmittingSelf?.ToList()
                                    .ForEach(
                                             q => q.PropertyChanged -= GroupButton_PropertyChanged);
        }

        private void UpdateIsSelectedOnIsVisibleChanged()
        {
            if (IsVisible == false)
            {
                Deselect();
            }
            else
            {
                SelectIfWasSelected();
            }
        }

        /// <summary>
        /// Trace: a selected button whose navigation parent hides it runs Deselect and then
        /// SetIsSelected(false), which is allowed because it is hidden. This early return keeps
        /// _WasSelected true, so SelectIfWasSelected reselects it once IsVisible is true again.
        /// Other deselections clear it.
        /// </summary>
        private void UpdateWasSelected(bool value)
        {
            if (value == false && IsHiddenDueToNavigationParentState)
            {
                return;
            }

            _WasSelected = value;
        }

        /// <summary>
        /// Sibling handlers and the publisher are released only on the explicit path. The base is
        /// always disposed, and the flag is set last, so a repeat call returns at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                UnsubscribeFromGroupButtonPropertyChanged();

                _IsSelectedPublisher?.Dispose();
            }

            base.Dispose(disposing);

            _Disposed = true;
        }
    }
}

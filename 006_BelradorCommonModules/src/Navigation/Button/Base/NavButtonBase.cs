/*
 * Keeps a navigation button's IsSelected state consistent with a group of sibling buttons and with
 * its own visibility. Every accepted change is published through a NavButtonIsSelectedPublisher
 * keyed by the button's UniqueId. SetButtonGroup subscribes to PropertyChanged on each sibling, so
 * a sibling becoming selected deselects this button. All writes go through SetIsSelected, which
 * ignores selecting a hidden button and refuses to deselect the last selected visible one. A
 * button selected by default also schedules a delayed check that reselects it when the group has
 * nothing selected.
 */
namespace Belrador.Common.Modules.Navigation.Button.Base
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.Item.Base;
    using Prism.Events;

    public abstract class NavButtonBase<TView>
        : NavBarItemBase
        , INavButton
        , INavButtonGroup
        , INavButtonParameters<TView>
    {
        private bool _IsSelected;
        private NavButtonIsSelectedPublisher _IsSelectedPublisher;
        private IEnumerable<INavButton> _ButtonGroup;
        private IEnumerable<INavButton> _ButtonGroupOmittingSelf;
        /// <summary>
        /// Starts as IsSelectedByDefault, then follows every accepted change, including a
        /// deselection caused by hiding.
        /// </summary>
        private bool _WasSelected;

        public NavButtonBase(
            IEventAggregator eventAggregator,
            INavButtonParameters<TView> parameters)
            : base(
                   eventAggregator,
                   parameters)
        {
            _WasSelected = IsSelectedByDefault;

            _IsSelectedPublisher = new NavButtonIsSelectedPublisher(
                                                                    base.EventAggregator,
                                                                    UniqueId);
        }

        public bool IsSelected
        {
            get => _IsSelected;
            set => SetIsSelected(value);
        }

        protected override void OnIsVisibleChanged()
        {
            UpdateIsSelectedOnIsVisibleChanged();
        }

        private void UpdateWasSelected(bool value)
        {
            _WasSelected = value;
        }

        public bool IsSelectedByDefault => Parameters.IsSelectedByDefault;

        public TView NavigatesTo => Parameters.NavigatesTo;

        protected INavButtonParameters<TView> Parameters => base.Parameters as INavButtonParameters<TView>;

        public override void Refresh()
        {
            base.Refresh();

            // Republishes the current state even when nothing changed, so subscribers mirroring
            // this id resynchronise.
            _IsSelectedPublisher.RaiseIsSelected(IsSelected);
        }

        private void GroupButton_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            // Fires for any property change of a sibling. Example: when B becomes selected, A sets
            // itself false, and GetCannotDeselect allows it because it sees B selected.
            var item = sender as INavButton;
            if (item.IsSelected)
            {
                IsSelected = false;
            }

            // The default button then schedules a check, so if the change left no button selected
            // it takes the selection back.
            if (IsSelectedByDefault)
            {
                DelayedCheckForNoButtonsSelected();
            }
        }

        private void Deselect()
        {
            if (IsSelected)
            {
                IsSelected = false;
            }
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

        private void SelectIfNoButtonsSelected()
        {
            if (_ButtonGroup == null)
            {
                return;
            }

            // The group may include this button, so the check acts only when no member at all is
            // selected.
            var anyIsSelected = _ButtonGroup.Any(q => q.IsSelected);
            if (anyIsSelected == false)
            {
                IsSelected = true;
            }
        }

        /// <summary>
        /// A hidden button may always be deselected. A visible one stays selected while no sibling
        /// is selected. This reads _ButtonGroupOmittingSelf, so SetButtonGroup must have run first.
        /// </summary>
        private bool GetCannotDeselect()
        {
            if (IsSelected == false)
            {
                return true;
            }

            if (IsVisible == false)
            {
                return false;
            }

            var someButtonIsSelected = _ButtonGroupOmittingSelf.Any(q => q.IsSelected == true);
            if (someButtonIsSelected == false)
            {
                return true;
            }

            return false;
        }

        private void DelayedCheckForNoButtonsSelected()
        {
            // The continuation runs about 200 ms later, outside the change being handled, so it
            // evaluates the group after that change has completed.
            Task.Delay(200).ContinueWith(_ => SelectIfNoButtonsSelected());
        }

        public void SetButtonGroup(IEnumerable<INavButton> buttonGroup)
        {
            // A null group throws. A group that includes this button is accepted, because the
            // sibling list below drops it by UniqueId.
            _ButtonGroup = buttonGroup ??
                           throw new ArgumentNullException(
                               nameof(buttonGroup),
                               "button group cannot be null");

            _ButtonGroupOmittingSelf = _ButtonGroup.Where(q => q.UniqueId != UniqueId)
                                                   .ToList();

            SubscribeToGroupButtonPropertyChanged();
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

        /// <summary>
        /// The checks run in order: an unchanged value returns, selecting a hidden button is
        /// ignored, and a refused deselection is ignored. SetProperty then raises PropertyChanged,
        /// which subscribed siblings react to, before _WasSelected is updated and the event is
        /// published.
        /// </summary>
        protected virtual void SetIsSelected(bool value)
        {
            if (value == _IsSelected)
            {
                return;
            }

            if (value && IsVisible == false)
            {
                return;
            }

            if (value == false && GetCannotDeselect())
            {
                return;
            }

            if (SetProperty(ref _IsSelected, value))
            {
                UpdateWasSelected(value);

                RaiseIsSelectedChanged(value);
            }
        }

        private void RaiseIsSelectedChanged(bool value)
        {
            // Derived classes react first; then the new value goes out on the aggregator to
            // subscribers of this id.
            OnIsSelectedChanged();

            _IsSelectedPublisher?.RaiseIsSelected(value);
        }

        protected abstract void OnIsSelectedChanged();
    }
}

/*
 * A navigation-bar item that owns child items and can react to a monitored command. When built, it
 * turns each child parameter set into an item, sorts the items by Index and stores them in
 * Collection. If a command is supplied, it subscribes to the command's CanExecuteChanged event and
 * applies the command's current state. A disabled command either hides the item, using a flag that
 * SetIsVisible enforces, or is reported through the IsEnabled property. Refresh and Dispose pass
 * down to every child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer
{
    public sealed class LeftNavBarItemContainer : LeftNavBarItemBase, ILeftNavItemContainerParameters
    {
        //*************************************************************************
        //public/protected methods
        //*************************************************************************
        #region constructor
        public LeftNavBarItemContainer(IEventAggregator eventAggregator, ILeftNavItemContainerParameters parameters)
            :
                base(eventAggregator, parameters)
        {
            if (HasChildren)
                InitializeChildren();

            // The command monitor is set up after the children exist, so hiding the item at this
            // point can never run before Collection is filled.
            if (CommandToMonitorForDisable != null)
                InitializeCommandMonitor();
        }
        #endregion

        /// <summary>
        /// Deliberately empty: this item needs no extra reaction when its visibility changes.
        /// </summary>
        protected override void OnIsVisibleChanged()
        {
            
        }

        #region protected methods
        /// <summary>
        /// While the item is hidden because its command is disabled, any request to show it is
        /// turned into false. Example: a caller asks for true while _IsHiddenDueToCommandDisabled
        /// is set, and the base receives false.
        /// </summary>
        protected override void SetIsVisible(bool value)
        {
            bool visible = value;
            if (_IsHiddenDueToCommandDisabled)
                visible = false;

            base.SetIsVisible(visible);
        }
        #endregion
        //*************************************************************************
        //private methods
        //*************************************************************************
        #region private methods
        private void AddChildren(IEnumerable<ILeftNavBarItemParameters> parameters)
        {
            List<LeftNavBarItemBase> children = new List<LeftNavBarItemBase>();
            parameters.ToList().ForEach(childParameters =>
            {
                // Each child parameter set must also implement ILeftNavBarItemFactory, or the cast
                // yields null and the call throws. Children are built in parameter order and then
                // added in Index order; OrderBy is stable, so equal indexes keep their parameter
                // order. Example: indexes 2, 0, 1 are added as 0, 1, 2.
                LeftNavBarItemBase child = (childParameters as ILeftNavBarItemFactory).CreateLeftNavBarItem(EventAggregator);
                children.Add(child);
            });

            //Order by Index
            children.OrderBy(q => q.Index).ToList().ForEach(child => Collection.Add(child));
        }

        /// <summary>
        /// CanExecute is asked again on every change, because the event carries no state. In hide
        /// mode this toggles visibility; otherwise it only tells bindings to read IsEnabled again.
        /// </summary>
        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            if (CommandToMonitorForDisable.CanExecute(null))
            {
                if (HideOnCommandDisable)
                    ShowButtonDueToCommandDisable();
                else
                    RaisePropertyChanged("IsEnabled");
            }
            else
            {
                if (HideOnCommandDisable)
                    HideButtonDueToCommandDisable();
                else
                    RaisePropertyChanged("IsEnabled");
            }
        }
        #endregion
        //*************************************************************************
        //Properties and Fields
        //*************************************************************************
        #region Fields
        public List<LeftNavBarItemBase> Collection { get; private set; } = new List<LeftNavBarItemBase>();
        public IEnumerable<ILeftNavBarItemParameters> Children => Parameters.Children;
        public ICommand CommandToMonitorForDisable => Parameters.CommandToMonitorForDisable;
        public bool HasChildren => Parameters.HasChildren;
        public bool HideOnCommandDisable => Parameters.HideOnCommandDisable;
        private ILeftNavItemContainerParameters Parameters => base.Parameters as ILeftNavItemContainerParameters;
        /// <summary>
        /// Returns false only when a command exists, the item is not in hide mode, and
        /// CanExecute(null) is false. In hide mode a disabled command hides the item instead, so
        /// the item stays enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (CommandToMonitorForDisable == null)
                    return true;

                if (HideOnCommandDisable)
                    return true;

                return CommandToMonitorForDisable.CanExecute(null);
            }
        }
        #endregion


        //*************************************************************************
        //private methods
        //*************************************************************************
        #region private methods
        private void HideButtonDueToCommandDisable()
        {
            // The flag is set even when the item is already invisible, so a later
            // SetIsVisible(true) from elsewhere is still suppressed.
            _IsHiddenDueToCommandDisabled = true;

            if (!IsVisible)
                return;

            SetIsVisible(false);
        }

        private void InitializeChildren()
        {
            AddChildren(Children);
        }

        private void InitializeCommandMonitor()
        {
            SubscribeToCommandCanExecuteChanged();

            // An enabled command is the default state, so only the disabled case needs handling
            // when the item starts.
            if (!CommandToMonitorForDisable.CanExecute(null))
            {
                if (HideOnCommandDisable)
                    HideButtonDueToCommandDisable();
                else
                    RaisePropertyChanged("IsEnabled");
            }
        }

        private void ShowButtonDueToCommandDisable()
        {
            // The flag must be cleared before SetIsVisible(true); otherwise the override would
            // turn the request back into false.
            _IsHiddenDueToCommandDisabled = false;

            if (IsVisible)
                return;

            SetIsVisible(true);
        }
        
        private void SubscribeToCommandCanExecuteChanged()
        {
            if (CommandToMonitorForDisable != null)
                CommandToMonitorForDisable.CanExecuteChanged += Command_CanExecuteChanged;
        }

        private void UnsubscribeFromCommandCanExecuteChanged()
        {
            if (CommandToMonitorForDisable != null)
                CommandToMonitorForDisable.CanExecuteChanged -= Command_CanExecuteChanged;
        }
        #endregion

        public override void Refresh()
        {
            base.Refresh();
            // A copy of Collection is iterated, so the loop is not tied to the live list.
            Collection.ToList().ForEach(q => q.Refresh());
        }

        /// <summary>
        /// _Disposed makes repeat calls do nothing. Unsubscribing stops the command from calling
        /// back into a disposed item, and each child is disposed with its container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                UnsubscribeFromCommandCanExecuteChanged();

                if (HasChildren && Collection != null && Collection.Any())
                    Collection.ForEach(q => q.Dispose());
            }

            base.Dispose(disposing);
            _Disposed = true;
        }

        #region Fields
        private bool _IsHiddenDueToCommandDisabled;
        
        private bool _Disposed;
        #endregion
    }
}

/*
 * Wraps an InletItem and exposes its values read-only, re-raising the inner item's change
 * notifications as its own. When built with an event aggregator it also listens for configuration
 * changes and writes a new type into the inner item when the change concerns this inlet's
 * position. That write raises the inner PropertyChanged, which refreshes the type flags and
 * re-raises the name on the wrapper. Dispose detaches both subscriptions and drops the inner item,
 * so the wrapper must not be read after disposal.
 */
using Belrador.MVVM.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Extensions;
using Prism.Events;
using Prism.Mvvm;
using System;

namespace Brivabex.Infrastructure.Models.Inlet {
    public sealed class InletItemSub :EventAggregatorBindableBase, IInletItem, IDisposable {
        private bool _Disposed;

        private InletItem _InletData;

        /// <summary>
        /// Design-time instance: there is no event aggregator and no subscription, so nothing shown
        /// here changes its values after construction.
        /// </summary>
        public InletItemSub() : base(null) {  
            _InletData = InletItemFactory.CreateDesignTime();
            UpdateInletTypeFlags();
        }

        /// <summary>
        /// Copies the given item's values into a new inner InletItem; no subscriptions are made and
        /// the flags are not refreshed, so the copied flags stand as they were.
        /// </summary>
        internal InletItemSub (IInletItem copyFrom) {
            _InletData = new InletItem(copyFrom);
        }

        internal InletItemSub (InletPositionTypes position = InletPositionTypes.Empty, InletTypes type = InletTypes.SingleCan ) : base (null) { 
            _InletData = InletItemFactory.Create(position, type);
            UpdateInletTypeFlags();
        }

        /// <summary>
        /// Only this constructor subscribes, so only wrappers built with an aggregator follow
        /// configuration changes and forward inner property changes.
        /// </summary>
        internal InletItemSub (IEventAggregator eventAggregator, InletPositionTypes position, InletTypes type = InletTypes.SingleCan) : base(eventAggregator) {
            _InletData = InletItemFactory.Create(position, type);
            SubscribeToEvents();
            UpdateInletTypeFlags();
        }


        #region Properties

        public bool Is7016D {
            get { return _InletData.Is7016D; }
        }

        public bool Is7032 {
            get { return _InletData.Is7032; }
        }

        public bool Is7032D {
            get { return _InletData.Is7032D; }
        }

        public bool Is7410 {
            get { return _InletData.Is7410; }
        }

        public bool Is7650 {
            get { return _InletData.Is7650; }
        }

        public bool IsTower {
            get { return _InletData.IsTower; }
        }

        public InletPositionTypes Position {
            get { return _InletData.Position; }
        }

        public InletTypes Type {
            get { return _InletData.Type; }
        }

        #endregion

        /// <summary>
        /// A change to Type first runs UpdateInletTypeFlags on the inner item; every change, Type
        /// included, is then re-raised under the same name so bindings to the wrapper's read-only
        /// properties update.
        /// </summary>
        void _InletData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == "Type")
                UpdateInletTypeFlags();
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// The changed property name picks one of four positions: for example, a change to
        /// InletTwoValue selects Two, and only a wrapper whose Position is Two casts e.Value to
        /// InletTypes and stores it as its type.
        /// </summary>
        private void OnConfigChangedCallBack(ConfigViewModelChangedEventArgs e) {
            InletPositionTypes ipt = InletPositionTypes.Empty;
            switch (e.PropertyName) {
                case nameof(Modules.Configuration.Models.IConfigurationModel.InletOneValue):
                    ipt = InletPositionTypes.One;
                    break;
                case nameof(Modules.Configuration.Models.IConfigurationModel.InletTwoValue):
                    ipt = InletPositionTypes.Two;
                    break;
                case nameof(Modules.Configuration.Models.IConfigurationModel.InletThreeValue):
                    ipt = InletPositionTypes.Three;
                    break;
                case nameof(Modules.Configuration.Models.IConfigurationModel.InletFourValue):
                    ipt = InletPositionTypes.Four;
                    break;
            }

            if(Position == ipt)
                _InletData.Type = (InletTypes)e.Value;
        }
        private void SubscribeToEvents() {
            SubscribeToInletDataPropertyChanged();
            SubscribeToInletChanged();
        }

        private void SubscribeToInletChanged() {
            // The null-conditional skips the subscription when no aggregator was supplied.
            EventAggregator?.GetEvent<ConfigViewModelChangedEvent>().Subscribe(OnConfigChangedCallBack);
        }

        private void SubscribeToInletDataPropertyChanged() {
            if(_InletData != null)
                _InletData.PropertyChanged += _InletData_PropertyChanged;
        }

        private void UnsubscribeFromEvents() {
            UnsubscribeFromInletDataPropertyChanged();
            UnsubscribeFromInletChanged();
        }

        private void UnsubscribeFromInletChanged() {
            EventAggregator?.GetEvent<ConfigViewModelChangedEvent>().Unsubscribe(OnConfigChangedCallBack);
        }

        private void UnsubscribeFromInletDataPropertyChanged() {
            if (_InletData != null)
                _InletData.PropertyChanged -= _InletData_PropertyChanged;
        }

        private void UpdateInletTypeFlags() {
            _InletData.UpdateInletTypeFlags();
        }


        #region IInletItem
        /// <summary>
        /// Clones the inner InletItem rather than creating a new wrapper.
        /// </summary>
        public InletItem ShallowClone() {
            return _InletData.ShallowClone();
        }


        IInletItem IInletItem.ShallowClone() {
            return ShallowClone();
        }
        #endregion

        #region IDispose

        ~InletItemSub() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _Disposed guard makes repeated calls do nothing. Unsubscribing runs only for an
        /// explicit Dispose; from the finalizer the inner item is simply released.
        /// </summary>
        void Dispose(bool disposing) {
            if (_Disposed)
                return;

            if (disposing) {
                UnsubscribeFromEvents(); 
            }

            _InletData = null;
            _Disposed = true;
        }
        #endregion
    }
}

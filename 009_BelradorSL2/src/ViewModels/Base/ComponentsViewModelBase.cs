/*
 * Keeps one bindable item for each public property name of the given interface types and fills
 * their values from a Prism pub/sub event. The main constructor checks the interface list, stores
 * the board filter, subscribes to TEvent and then builds the dictionary. Each published event
 * whose PropertyName matches a key and passes the optional board-number filter overwrites that
 * item's Value. Item changes are re-raised as PropertyChanged on the view model, and GetComponent
 * uses the calling member's name as its key by default. Dispose detaches the item handlers, clears
 * the dictionary and unsubscribes.
 */
using Belrador.Common.Extensions.Information;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Belrador.SL2.ViewModels.Base {

    /// <summary>Exposes one bindable item per public property of the given interface types and updates them from <typeparamref name="TEvent"/>.</summary>
    /// <remarks>Each event arg type represents a distinct property within the Models namespace.</remarks>
    public abstract class ComponentsViewModelBase<TEvent, TEventArgs, TValue> : BelradorViewModelBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : Belrador.MVVM.Events.PropertyChangedEventArgs, Belrador.MVVM.Events.IGenericChangedEventArgs<TValue>, SLX.Events.Base.IComponentEventArgs<TValue>, new() {

        /// <summary>
        /// Leaves the interface list and dictionary empty and subscribes to nothing, so
        /// GetComponent outside design time throws KeyNotFoundException.
        /// </summary>
        public ComponentsViewModelBase() { }




        /// <summary>Intantiates a new instance of <see cref="ComponentsViewModelBase{TEvent, TEventArgs, TValue}"/></summary>
        /// <remarks>The interface type must inherit <see cref="SLX.Events.Base.IComponentEventArgs{T}"/>.</remarks>
        public ComponentsViewModelBase(IEventAggregator eventAggregator, Type interfaceType, bool filterByBoardNumber = false, byte boardNumber = default)
            : this(eventAggregator, new List<Type> { interfaceType }, filterByBoardNumber, boardNumber) {
        }



        /// <summary>Intantiates a new instance of <see cref="ComponentsViewModelBase{TEvent, TEventArgs, TValue}"/></summary>
        /// <remarks>The interface type must inherit <see cref="SLX.Events.Base.IComponentEventArgs{T}"/>.</remarks>
        public ComponentsViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes, bool filterByBoardNumber = false, byte boardNumber = default)
            : base(eventAggregator) {
            // At design time nothing is validated or subscribed, and GetComponent returns
            // placeholders instead.
            if (IsDesignTime) return;
            if (interfaceTypes == null || !interfaceTypes.Any()) { throw new ArgumentException("interfaceTypes cannot be null or empty"); }
            foreach (var item in interfaceTypes) { Belrador.Common.Functions.Information.IsTypeInterface(item); }
            _InterfaceTypes.AddRange(interfaceTypes);
            _FilterByBoardNumber = filterByBoardNumber;
            _BoardNumber = boardNumber;
            SubscribeToEvents();
        }

        readonly byte _BoardNumber;
        readonly bool _FilterByBoardNumber;
        /// <summary>
        /// Keys are bare property names, not qualified by interface type or board number.
        /// </summary>
        readonly Dictionary<string, BindableItem<TValue>> _Dictionary = new Dictionary<string, BindableItem<TValue>>();
        readonly List<Type> _InterfaceTypes = new List<Type>();
        SubscriptionToken _SubscriptionToken;
        bool _Disposed;

        protected bool ContainsKey(string key) {
            return _Dictionary.Keys.Contains(key);
        }

        /// <summary>
        /// Example: a derived property named Zone1 that calls GetComponent() looks up the key
        /// "Zone1"; a name with no matching interface property throws KeyNotFoundException.
        /// </summary>
        protected BindableItem<TValue> GetComponent([CallerMemberName] string name = "") {
            var key = name;
            //Intended for development and design purposes only!
            if (IsDesignTime) return new BindableItem<TValue>(key);
            return _Dictionary[key];
        }

        /// <summary>
        /// Applies the same board filter as OnChangeCallBack to any argument type that meets the
        /// same constraints.
        /// </summary>
        protected bool MatchesFilter<TOfEventArgs>(TOfEventArgs obj)
            where TOfEventArgs : Belrador.MVVM.Events.PropertyChangedEventArgs, Belrador.MVVM.Events.IGenericChangedEventArgs<TValue>, SLX.Events.Base.IComponentEventArgs<TValue>, new() {
            // With filtering off every event passes; with it on, only events whose BoardNumber
            // equals the constructor's boardNumber pass.
            if (_FilterByBoardNumber && !(_BoardNumber == obj.BoardNumber)) return false;
            return true;
        }

        /// <summary>Sets the <see cref="BindableItem{T}.Value"/> for the <paramref name="key"/> specified.</summary>
        protected void SetPropertyValue(string key, TValue value) {
            // Throws KeyNotFoundException for an unknown key.
            _Dictionary[key].Value = value;
        }

        private void GenerateDictionary() {
            foreach (Type type in _InterfaceTypes) {
                foreach (var item in type.GetPublicProperties()) {
                    var temp = new BindableItem<TValue>(item.Name);
                    temp.PropertyChanged += T_PropertyChanged;
                    // The same property name on two interface types makes Add throw an
                    // ArgumentException.
                    _Dictionary.Add(item.Name, temp);
                }
            }
        }

        private void OnChangeCallBack(TEventArgs obj) {
            // Example: when filtering on board 2, an event from board 3 is ignored; without
            // filtering, events from every board write into the same entry for that property name.
            if (_FilterByBoardNumber && !(_BoardNumber == obj.BoardNumber)) return;
            // Unknown property names are ignored rather than added.
            if (_Dictionary.Keys.Contains(obj.PropertyName))
                _Dictionary[obj.PropertyName].Value = obj.Value;
        }

        private void SubscribeToEvents() {
            // With no aggregator, the dictionary is still built, but no events update it.
            if (EventAggregator != null)
                _SubscriptionToken = EventAggregator.GetEvent<TEvent>().Subscribe(OnChangeCallBack);
            // The subscription is made before the dictionary is filled, and the key check in
            // OnChangeCallBack turns any event received in between into a no-op.
            GenerateDictionary();
        }

        private void T_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Re-raises, on the view model, whatever property name the item reports.
            RaisePropertyChanged(e.PropertyName);
        }

        private void UnsubscribeFromEvents() {
            foreach (var item in _Dictionary) {
                item.Value.PropertyChanged -= T_PropertyChanged;
            }
            _Dictionary.Clear();
            // The token is null when no aggregator was available at construction.
            if (EventAggregator != null && _SubscriptionToken != null) {
                EventAggregator.GetEvent<TEvent>().Unsubscribe(_SubscriptionToken);
            }
        }

        #region [  IDisposable Support  ]

        ~ComponentsViewModelBase() {
            // The finalizer passes false, which skips removing the handlers and unsubscribing.
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (_Disposed) return;

            if (disposing) {
                UnsubscribeFromEvents();
            }

            _Disposed = true;
        }

        #endregion

    }
}

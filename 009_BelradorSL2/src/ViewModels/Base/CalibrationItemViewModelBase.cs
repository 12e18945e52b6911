/*
 * Keeps one BindableCalibrationItem for each property of type ICalibration<TValue> found on the
 * given interfaces, keyed by property name, and updates the items from event aggregator messages.
 * The constructor checks and stores the interfaces and the board filter, subscribes to TEvent,
 * gain, zero and display name events, and then builds the dictionary. Each callback drops events
 * from other boards when filtering is on, and then updates the item whose key equals the event's
 * PropertyName. Derived view models read items through GetComponent. Dispose(true) unsubscribes
 * and clears the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

using Prism.Events;

using Belrador.Common.Functions;
using Belrador.MVVM.Events;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Belrador.SLX.Events.Base;

namespace Belrador.SL2.ViewModels.Base
{
    public abstract class CalibrationItemViewModelBase<TEvent, TEventArgs, TValue>
        : BelradorViewModelBase, IDisposable
        where TEvent:PubSubEvent<TEventArgs>,new()
        where TEventArgs:PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
        
    {
        #region VARIABLES
        /// <summary>
        /// Keyed by interface property name, which is also the PropertyName that incoming events
        /// carry and the caller name that GetComponent receives.
        /// </summary>
        private readonly Dictionary<string, BindableCalibrationItem<TValue>> _Dictionary = new Dictionary<string, BindableCalibrationItem<TValue>>();
        private readonly List<Type> _InterfaceTypes = new List<Type>();
        /// <summary>
        /// When true, the callbacks drop events whose BoardNumber differs from _BoardNumber; when
        /// false the board number is not checked.
        /// </summary>
        private readonly bool _FilterByBoardNumber;
        private readonly byte _BoardNumber;

        private bool _Disposed;
        #endregion

        #region CONSTRUCTORS
        public CalibrationItemViewModelBase()
        {

        }

        /// <summary>
        /// Wraps the single type in a one-element list and delegates, so both constructors run the
        /// same checks.
        /// </summary>
        public CalibrationItemViewModelBase(IEventAggregator eventAggregator, Type interfaceType, string id = null, bool filterByBoardNumber = false, byte boardNumber = 0)
           :this(eventAggregator, new List<Type>() { interfaceType }, id, filterByBoardNumber, boardNumber)
        {
        }

        public CalibrationItemViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes, string id = null, bool filterByBoardNumber = false, byte boardNumber = 0)
           : base(eventAggregator)
        {
            if (IsDesignTime)
                return;

            ID = id;

            // A null or empty list throws here, because no items could be created without
            // interface types.
            if (interfaceTypes == null || !interfaceTypes.Any())
                throw new ArgumentException("interfaceTypes cannot be null or empty");

            foreach (Type type in interfaceTypes)
                Information.IsTypeInterface(type);


            _InterfaceTypes.AddRange(interfaceTypes);


            _FilterByBoardNumber = filterByBoardNumber;
            _BoardNumber = boardNumber;

            SubscribeToEvents();
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Stays null when no id is passed or when the constructor returns early in design time.
        /// </summary>
        protected string ID { get; private set; }
        #endregion

        #region HELPERS
        /// <summary>
        /// Returns false only when filtering is on and the boards differ. For example, with
        /// _BoardNumber 2, an event for board 3 is rejected and an event for board 2 passes.
        /// </summary>
        protected bool MatchesFilter<TOfEventArgs>(TOfEventArgs obj)
            where TOfEventArgs : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
        {
            if (_FilterByBoardNumber && (_BoardNumber != obj.BoardNumber))
                return false;

           

            return true;
        }

        #endregion

        #region Dictionary Methods
        protected bool ContainsKey(string key)
        {
            return _Dictionary.Keys.Contains(key);
        }

        /// <summary>
        /// The CallerMemberName default lets a property getter call GetComponent() and get the item
        /// for its own name. Outside design time, a name with no item makes the dictionary indexer
        /// throw KeyNotFoundException. In design time a new item is returned and not stored.
        /// </summary>
        protected virtual ICalibration<TValue> GetComponent([CallerMemberName]string name = "")
        {
            string key = name;

            if (IsDesignTime)
                return new BindableCalibrationItem<TValue>(EventAggregator, key);

            return _Dictionary[key];
        }


        /// <summary>
        /// Throws KeyNotFoundException for a key with no item, while the callbacks skip unknown
        /// names.
        /// </summary>
        protected void SetPropertyValue(string key, TValue value)
        {
            _Dictionary[key].Value = value;
        }



        private void GenerateDictionary()
        {

            foreach (Type type in _InterfaceTypes)
            {
                foreach (PropertyInfo info in ReflectionHelper.GetPublicProperties(type))
                {
                    // Only properties whose type is exactly ICalibration<TValue> get an item. Add
                    // throws if two of the interfaces declare a property with the same name.
                    if (info.PropertyType == typeof(ICalibration<TValue>))
                    {
                        var valueItem = new BindableCalibrationItem<TValue>(EventAggregator, info.Name);

                        _Dictionary.Add(info.Name, valueItem);
                    }
                }
            }
        }

        #endregion

        #region Subscription Methods
        /// <summary>
        /// Virtual so subclasses can change how value events are applied; an override that skips
        /// the base also skips the board filter.
        /// </summary>
        protected virtual void OnChangeCallBack(TEventArgs obj)
        {
            if (!MatchesFilter(obj))
                return;

            if (_Dictionary.ContainsKey(obj.PropertyName))
                _Dictionary[obj.PropertyName].Value = obj.Value;
        }

        private void OnGainChangeCallBack(GainEventArgs obj)
        {
            if (_FilterByBoardNumber && (_BoardNumber != obj.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(obj.PropertyName))
                _Dictionary[obj.PropertyName].Gain.SetValue(obj.Value);
        }

        private void OnZeroChangeCallBack(ZeroEventArgs obj)
        {
            if (_FilterByBoardNumber && (_BoardNumber != obj.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(obj.PropertyName))
                _Dictionary[obj.PropertyName].Zero.SetValue(obj.Value);
        }

        /// <summary>
        /// The null-conditional calls skip subscribing when there is no aggregator, but the
        /// dictionary is still built.
        /// </summary>
        private void SubscribeToEvents()
        {
            EventAggregator?.GetEvent<TEvent>().Subscribe(OnChangeCallBack);
            EventAggregator?.GetEvent<GainEvent>().Subscribe(OnGainChangeCallBack);
            EventAggregator?.GetEvent<ZeroEvent>().Subscribe(OnZeroChangeCallBack);
            EventAggregator?.GetEvent<DisplayNameEvent>().Subscribe(OnDisplayNameChangeCallBack);
            GenerateDictionary();
        }

        private void OnDisplayNameChangeCallBack(DisplayNameEventArgs obj)
        {
            if (_FilterByBoardNumber && (_BoardNumber != obj.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(obj.PropertyName))
                _Dictionary[obj.PropertyName].DisplayName.SetValue(obj.Value);
        }

        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<TEvent>().Unsubscribe(OnChangeCallBack);
            EventAggregator?.GetEvent<GainEvent>().Unsubscribe(OnGainChangeCallBack);
            EventAggregator?.GetEvent<ZeroEvent>().Unsubscribe(OnZeroChangeCallBack);
            EventAggregator?.GetEvent<DisplayNameEvent>().Unsubscribe(OnDisplayNameChangeCallBack);
            _Dictionary.Clear();
        }



        #endregion

        #region DISPOSABLE


        /// <summary>
        /// Runs only if Dispose was never called, and passes false, so it neither unsubscribes nor
        /// clears the dictionary.
        /// </summary>
        ~CalibrationItemViewModelBase()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless, so the unsubscribe runs at most
            // once.
            if (_Disposed)
                return;

            if (disposing)
            {
                UnsubscribeFromEvents();
            }


            _Disposed = true;
        }

        #endregion

    }
}

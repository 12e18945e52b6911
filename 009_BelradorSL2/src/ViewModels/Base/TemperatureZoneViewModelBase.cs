/*
 * Keeps one TemperatureZoneItem for each property typed ITemperatureZone<double> or
 * ITemperatureZoneReadOnly<double> on the supplied interfaces, keyed by property name, and updates
 * them from ten kinds of aggregator events. The constructor validates the interfaces, stores the
 * board filter, creates the dictionary and calls SubscribeToEvents, which fills the dictionary
 * before subscribing. Each callback applies the board filter and then sets one member of the item
 * named by the event's PropertyName; unknown names are ignored. Derived classes read the items
 * through GetComponent or GetComponents, and outside code can rename items with SetDisplayName.
 * Dispose(true) clears the dictionary and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

using Prism.Events;

using Belrador.Common.Functions;
using Belrador.MVVM.Events;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SLX.Events;

namespace Belrador.SL2.ViewModels.Base
{
    public abstract class TemperatureZoneViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region VARIABLES
        private readonly byte _BoardNumber;
        /// <summary>
        /// Stays null after the parameterless constructor or when the main constructor returns
        /// early in design time. GetComponent and SetDisplayName test IsDesignTime before using it.
        /// </summary>
        private readonly Dictionary<string, TemperatureZoneItem> _Dictionary;
        /// <summary>
        /// When true, every callback drops events whose BoardNumber differs from _BoardNumber.
        /// </summary>
        private readonly bool _FilterByBoardNumber;
        private readonly List<Type> _InterfaceTypes = new List<Type>();

        private bool _Disposed;
        #endregion

        #region CONSTRUCTORS
        public TemperatureZoneViewModelBase()
           
        {
            if (IsDesignTime)
            {
            }
        }


        /// <summary>
        /// Wraps the single type in a one-element list so both constructors run the same
        /// validation.
        /// </summary>
        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, Type interfaceType, bool filterByBoardNumber = false,  byte boardNumber = 0)
            : this(eventAggregator, new List<Type>() { interfaceType }, filterByBoardNumber, boardNumber)
        {
        }

        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes, bool filterByBoardNumber = false,  byte boardNumber = 0)
            :base(eventAggregator)
        {
            if (IsDesignTime)
                return;


            // A null or empty list throws, because no zone items could be generated without
            // interface types.
            if (interfaceTypes == null || !interfaceTypes.Any())
                throw new ArgumentException("interfaceTypes cannot be null or empty");

            foreach (Type type in interfaceTypes)
                Information.IsTypeInterface(type);


            _InterfaceTypes.AddRange(interfaceTypes);


            _FilterByBoardNumber = filterByBoardNumber;
            _BoardNumber = boardNumber;

            // The dictionary must exist before SubscribeToEvents, because that method fills it
            // first.
            _Dictionary = new Dictionary<string, TemperatureZoneItem>();

            SubscribeToEvents();
        }
        #endregion

        #region GETTERS
        /// <summary>
        /// Returns the dictionary's live value collection, so later changes, including Clear on
        /// dispose, show through to callers holding it.
        /// </summary>
        protected IEnumerable<ITemperatureZone<double>> GetComponents()
        {
            return _Dictionary.Values;
        }

        /// <summary>
        /// The CallerMemberName default lets a property getter fetch the item named after itself. A
        /// missing key throws KeyNotFoundException with the key in the message. In design time a
        /// new, unstored item is returned.
        /// </summary>
        protected ITemperatureZone<double> GetComponent([CallerMemberName]string name = "")
        {
            string key = name;
           

            if (IsDesignTime)
                return new TemperatureZoneItem(EventAggregator, key, 1.0);


            if (_Dictionary.ContainsKey(key))
                return _Dictionary[key];
            else
                throw new KeyNotFoundException($"Key {key} was not found in the dictionary");
        }

        #endregion


        #region Dictionary Methods
        /// <summary>
        /// Public so code outside the class can rename a zone. It does nothing in design time and
        /// throws KeyNotFoundException for an unknown property name.
        /// </summary>
        public void SetDisplayName(string propertyName, string displayName)
        {
            string key = propertyName;

            if (IsDesignTime)
                return;

            if(_Dictionary.ContainsKey(key))
                _Dictionary[key].DisplayName.SetValue(displayName);
            else
               throw new KeyNotFoundException($"Key {key} was not found in the dictionary");
        }
        #endregion

        #region SUBSCRIPTION

        /// <summary>
        /// Virtual so subclasses can change how heater events are applied; an override that skips
        /// the base also skips the board filter.
        /// </summary>
        protected virtual void OnHeaterChangeCallBack(HeaterEventArgs e)
        {
            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Setpoint = e.Value;
        }

        private void GenerateDictionary()
        {
            foreach (Type type in _InterfaceTypes)
            {
                // Sorting by declaring type name fixes the order in which entries are added when
                // the properties come from several interfaces in an inheritance chain.
                foreach (PropertyInfo info in ReflectionHelper.GetPublicProperties(type).OrderBy(x => x.DeclaringType.FullName))
                {
                    // Writable and read-only zone properties both get the same TemperatureZoneItem
                    // type.
                    if(info.PropertyType == typeof(ITemperatureZone<double>) ||
                        info.PropertyType == typeof(ITemperatureZoneReadOnly<double>))
                    {
                        TemperatureZoneItem item = new TemperatureZoneItem(EventAggregator, info.Name, 1.0);

                        // Duplicate names across interfaces are skipped instead of making Add
                        // throw, so the first entry added for a name is kept.
                        if (!_Dictionary.ContainsKey(info.Name))
                            _Dictionary.Add(info.Name, item);
                    }
                       
                }
            }
        }

        /// <summary>
        /// Same pattern as every callback below. For example, with filtering on and board 1, an
        /// event for board 2 returns at once, and an event for board 1 named Zone3 does nothing
        /// unless Zone3 is a key.
        /// </summary>
        private void OnGainChangeCallBack(GainEventArgs e)
        {
            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Gain.SetValue(e.Value);
        }

        private void OnHeaterMaxChangeCallBack(HeaterMaxEventArgs e)
        {
            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].HeaterMax = e.Value;
        }

        /// <summary>
        /// Heater power events set HeaterPower, while the heater max events above set HeaterMax.
        /// </summary>
        private void OnHeaterPowerChangeCallBack(HeaterPowerEventArgs e)
        {
            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].HeaterPower = e.Value;
        }

        /// <summary>
        /// Safety events for a zone's property name set that zone's IsSafetyTripped flag.
        /// </summary>
        private void OnSafetyCallBack(SafetyEventArgs e)
        {

            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].IsSafetyTripped = e.Value;
        }

        private void OnSetpointAliasChangeCallBack(SetpointAliasEventArgs e)
        {


            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].SetpointAlias = e.Value;
        }

        private void OnSetpointAliasEnableChangeCallBack(SetpointAliasEnabledEventArgs e)
        {

            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].IsSetpointAliasEnabled = e.Value;
        }

        /// <summary>
        /// Thermocouple readings become the item's Value, while heater events set Setpoint.
        /// </summary>
        private void OnThermoCoupleChangeCallBack(ThermoCoupleEventArgs e)
        {
            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Value = e.Value;
        }

        private void OnZeroChangeCallBack(ZeroEventArgs e)
        {

            if (_FilterByBoardNumber && (_BoardNumber != e.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Zero.SetValue(e.Value);
        }

        private void OnDisplayNameChangeCallBack(DisplayNameEventArgs obj)
        {
            if (_FilterByBoardNumber && (_BoardNumber != obj.BoardNumber))
                return;

            if (_Dictionary.ContainsKey(obj.PropertyName))
                _Dictionary[obj.PropertyName].DisplayName.SetValue(obj.Value);
        }


        private void SubscribeToEvents()
        {
            // The dictionary is filled first, so events delivered as soon as a subscription is
            // made can find their keys.
            GenerateDictionary();

            // Without an aggregator the items still exist but never receive updates.
            if (EventAggregator == null)
                return;

            EventAggregator.GetEvent<ThermoCoupleEvent>().Subscribe(OnThermoCoupleChangeCallBack);
            EventAggregator.GetEvent<HeaterEvent>().Subscribe(OnHeaterChangeCallBack);
            EventAggregator.GetEvent<GainEvent>().Subscribe(OnGainChangeCallBack);
            EventAggregator.GetEvent<ZeroEvent>().Subscribe(OnZeroChangeCallBack);
            EventAggregator.GetEvent<HeaterMaxEvent>().Subscribe(OnHeaterMaxChangeCallBack);
            EventAggregator.GetEvent<HeaterPowerEvent>().Subscribe(OnHeaterPowerChangeCallBack);
            EventAggregator.GetEvent<SafetyEvent>().Subscribe(OnSafetyCallBack);
            EventAggregator.GetEvent<SetpointAliasEvent>().Subscribe(OnSetpointAliasChangeCallBack);
            EventAggregator.GetEvent<SetpointAliasEnabledEvent>().Subscribe(OnSetpointAliasEnableChangeCallBack);
            EventAggregator.GetEvent<DisplayNameEvent>().Subscribe(OnDisplayNameChangeCallBack);
        }

        private void UnsubscribeFromEvents()
        {
            // Clearing first means a callback still delivered before the unsubscribe finds no key
            // and does nothing.
            _Dictionary.Clear();

            if (EventAggregator == null)
                return;

            EventAggregator.GetEvent<ThermoCoupleEvent>().Unsubscribe(OnThermoCoupleChangeCallBack);
            EventAggregator.GetEvent<HeaterEvent>().Unsubscribe(OnHeaterChangeCallBack);
            EventAggregator.GetEvent<GainEvent>().Unsubscribe(OnGainChangeCallBack);
            EventAggregator.GetEvent<ZeroEvent>().Unsubscribe(OnZeroChangeCallBack);
            EventAggregator.GetEvent<HeaterMaxEvent>().Unsubscribe(OnHeaterMaxChangeCallBack);
            EventAggregator.GetEvent<HeaterPowerEvent>().Unsubscribe(OnHeaterPowerChangeCallBack);
            EventAggregator.GetEvent<SafetyEvent>().Unsubscribe(OnSafetyCallBack);
            EventAggregator.GetEvent<SetpointAliasEvent>().Unsubscribe(OnSetpointAliasChangeCallBack);
            EventAggregator.GetEvent<SetpointAliasEnabledEvent>().Unsubscribe(OnSetpointAliasEnableChangeCallBack);
            EventAggregator.GetEvent<DisplayNameEvent>().Unsubscribe(OnDisplayNameChangeCallBack);
        }


        #endregion

        #region DISPOSABLE


        /// <summary>
        /// Runs only if Dispose was never called, and passes false, so subscriptions and dictionary
        /// entries are left as they are.
        /// </summary>
        ~TemperatureZoneViewModelBase()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// The _Disposed flag makes the cleanup run at most once; subclasses overriding this should
        /// call the base to unsubscribe.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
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

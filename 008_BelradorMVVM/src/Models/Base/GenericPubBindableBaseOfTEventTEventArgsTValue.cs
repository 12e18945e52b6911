using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Belrador.MVVM.Utils.Reflection;
using Prism.Events;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Base for objects that publish typed property values through the event aggregator; the
    /// published args are built by reflection, so TEventArgs needs a constructor taking (TValue,
    /// String, Object).
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public abstract class GenericPubBindableBase<TEvent, TEventArgs, TValue> : PubBindableBase<TEvent, TEventArgs>, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
    {
        //***********************************
        #region Member Variable(s)
        /// <summary>
        /// Local cache to store interface properties.
        /// </summary>
        private List<String> _Properties;
        #endregion //Member Vaiable(s)
        //***********************************
        #region Constructor(s) / Destructor
        /// <summary>
        /// Public ctor.
        /// </summary>
        /// <param name="eventAggregator">The <see cref="IEventAggregator"/> to assign to the underlying EventAggregator property.</param>
        public GenericPubBindableBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // The cache starts empty, so RefreshInterface() raises nothing until CacheInterface
            // has been called at least once.
            _Properties = new List<string>();
        }

        #endregion //Constructor(s) / Destructor
        //***********************************
        #region Method(s) | Protected
        /// <summary>
        /// Use this to cache the properties defined in an interface.
        /// </summary>
        /// <param name="type">The type of interface to cache.</param>
        protected void CacheInterface(Type type)
        {
            // Throws for null or for any type that is not an interface, before any reflection
            // runs.
            ValidateType(type);
            PropertyInfo[] properties = ReflectionHelper.GetPublicProperties(type);
            foreach (PropertyInfo propInfo in properties)
            {
                String name = propInfo.Name;

                // check to see if the current type implements the property
                PropertyInfo foundProp = GetType().GetProperty(name);

                // if it is implemented add it to our cached property list
                if (foundProp != null)
                {
                    // Calling CacheInterface twice, or with interfaces that share a property name,
                    // stores each name only once.
                    if (!_Properties.Contains(name))
                        _Properties.Add(name);
                }
            }
        }

        /// <summary>
        /// This is used to raise the OnPropertyChanged event for the PubBindableBase class.
        /// </summary>
        /// <param name="value">The new value for the changed property.</param>
        /// <param name="sender">Can be returned to allow subscribers a direct access to the raising object.</param>
        /// <param name="propertyName">The name of the property that raised the event.</param>
        protected void RaiseOnPropertyChanged(TValue value, [CallerMemberName]String propertyName = null, object sender = null)
        {
            // The args are built even when there is no aggregator; they are just dropped if it is
            // null.
            TEventArgs args = CreateEventArgs(value, propertyName, sender);
            if (EventAggregator != null)
                EventAggregator.GetEvent<TEvent>().Publish(args);
        }

        /// <summary>
        /// Create an EventArgs used for event raising.
        /// </summary>
        /// <param name="value">The value for the event args to return.</param>
        /// <param name="propertyName">The property name that raised the event.</param>
        /// <param name="sender">Can be returned to allow subscribers a direct access to the raising object.</param>
        /// <returns>A generic <see cref="TEventArgs"/> instance.</returns>
        protected virtual TEventArgs CreateEventArgs(TValue value, [CallerMemberName]String propertyName = null, object sender = null)
        {
            // The order of this array has to match a constructor of TEventArgs, because Activator
            // picks the constructor from the argument list; with no match it throws
            // MissingMethodException.
            object[] args = { value, propertyName, sender };
            TEventArgs eventArgs = (TEventArgs)Activator.CreateInstance(typeof(TEventArgs), args);
            return eventArgs;
        }

        /// <summary>
        /// This will raise the OnPropertyChangedEvent for all cached properties of type TValue.
        /// </summary>
        protected void RefreshInterface()
        {
            // Cached properties whose type differs from TValue, even a derived or nullable form of
            // it, are skipped because the type check is an exact match.
            foreach (string propertyName in _Properties)
            {
                PropertyInfo propInfo = GetType().GetProperty(propertyName);
                if (propInfo != null && propInfo.PropertyType == typeof(TValue))
                {
                    // Reads through the instance's own public property, so the getter of the
                    // concrete type runs.
                    Object value = propInfo.GetValue(this);
                    TValue typedValue = (TValue)value;
                    RaiseOnPropertyChanged(typedValue, propertyName);
                }
            }
        }

        /// <summary>
        /// This will raise the OnPropertyChangedEvent for all properties defined in a given interface with the type of TValue.
        /// </summary>
        /// <param name="type"></param>
        protected void RefreshInterface(Type type)
        {
            // Unlike the parameterless overload, this reflects over the interface on every call
            // and does not use or fill the cache.
            ValidateType(type);
            PropertyInfo[] properties = ReflectionHelper.GetPublicProperties(type);
            foreach (PropertyInfo propInfo in properties)
            {
                String name = propInfo.Name;

                // check to see if the current type implements the property
                PropertyInfo foundProp = GetType().GetProperty(name);

                if (foundProp != null && foundProp.PropertyType == typeof(TValue))
                {
                    Object value = foundProp.GetValue(this);
                    TValue typedValue = (TValue)value;
                    RaiseOnPropertyChanged(typedValue, name);
                }
            }
        }

        #endregion //Method(s) | Protected
        //***********************************
        #region Method(s) | Private
        /// <summary>
        /// Validates given type to be an interface type.
        /// </summary>
        /// <param name="type">The type to validate.</param>
        private void ValidateType(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            if (!type.IsInterface)
                throw new ArgumentException("Only interface types supported.");
        }
        #endregion //Method(s) | Private
        //***********************************
        #region Method(s) | IDisposable
        ~GenericPubBindableBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clearing the cache and the aggregator also runs from the finalizer; the disposed flag
        /// makes a second call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;
            if (disposing)
            {
            }
            if (_Properties != null)
            {
                _Properties.Clear();
                _Properties = null;
            }

            // With the aggregator set to null, any later RaiseOnPropertyChanged builds args but
            // publishes nothing instead of throwing.
            SetEventAggregator(null);
            _Disposed = true;
        }

        private bool _Disposed;
        #endregion //Method(s) | IDisposable
        //***********************************

    }
}

/*
 * Base classes that publish property changes as Prism PubSubEvent payloads on an event aggregator
 * held by PubBindableBase. The first builds event args from a property name alone, and the second
 * from a value, a filter fixed at construction, the name and a sender. In both, a virtual
 * CreateEventArgs builds the args through Activator.CreateInstance, and RaiseOnPropertyChanged
 * publishes them only when an aggregator is set. Disposal clears the aggregator, so later raises
 * publish nothing.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Belrador.MVVM.Events;

using Prism.Events;

namespace Belrador.MVVM.Models.Base
  {
    [DebuggerStepThrough()]
    public abstract class GenericPubBindableBase<TEvent, TEventArgs> : PubBindableBase<TEvent, TEventArgs>, IDisposable
      where TEvent : PubSubEvent<TEventArgs>, new()
      where TEventArgs : PropertyChangedEventArgs, IPropertyChangedEventArgs, new()
      {
        #region Constructors

        public GenericPubBindableBase(IEventAggregator eventAggregator) : base(eventAggregator) { }

        #endregion

        #region Methods

        /// <summary>
        /// When propertyName is omitted, the calling member's name is filled in, so a call from a
        /// property setter publishes that property.
        /// </summary>
        protected void RaiseOnPropertyChanged([CallerMemberName()] String propertyName = null)
          {
            // Walks the base chain of TEventArgs comparing generic definitions; for example,
            // MyArgs<int> deriving from PropertyChangedEventArgs matches on its base type. A
            // mismatch throws instead of publishing.
            if(IsSubclassOfRawGeneric(typeof(PropertyChangedEventArgs), typeof(TEventArgs)))
              {
                TEventArgs eventArgs = CreateEventArgs(propertyName);

                if(EventAggregator != null && eventArgs != null) { EventAggregator.GetEvent<TEvent>().Publish(eventArgs); }
              }
            else
              {
                throw new Exception("TEventArgs must be inherited from Belrador.MVVM.Events.PropertyChangedEventArgs.");
              }
          }

        /// <summary>
        /// TEventArgs needs a public constructor taking one string; new() only guarantees a
        /// parameterless one, so without a match Activator.CreateInstance throws unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual TEventArgs CreateEventArgs([CallerMemberName()] String propertyName = null)
          {
            Object[] args = new object[] { propertyName };
            TEventArgs eventArgs = (TEventArgs) Activator.CreateInstance(typeof(TEventArgs), args);

            return eventArgs;
          }

        private Boolean IsSubclassOfRawGeneric(Type generic, Type toCheck)
          {
            // The check includes toCheck itself and stops at object, so object is never reported
            // as a match.
            while(toCheck != null && toCheck != typeof(object))
              {
                Type current = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;

                if(generic == current)
                  {
                    return true;
                  }

                toCheck = toCheck.BaseType;
              }

            return false;
          }

        #region IDisposable Members

        private Boolean _Disposed;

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
        /// Both the explicit and the finalizer path end by clearing the aggregator; subclasses
        /// override this, release their own resources, then call base.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
          {
            if(_Disposed) { return; }

            if(disposing)
              {
              }

            SetEventAggregator(null);
            _Disposed = true;
          }

        #endregion

        #endregion
      }



    [DebuggerStepThrough()]
    public abstract class GenericPubBindableBase<TEvent, TEventArgs, TValue, TFilter> : PubBindableBase<TEvent, TEventArgs>, IDisposable
      where TEvent : PubSubEvent<TEventArgs>, new()
      where TEventArgs : GenericChangedEventArgs<TValue, TFilter>, IPropertyChangedEventArgs, new()
      {
        #region Constructors

        /// <summary>
        /// Filter is set once here and passed into every event args this instance creates.
        /// </summary>
        public GenericPubBindableBase() : this(null, default(TFilter)) { }

        public GenericPubBindableBase(IEventAggregator eventAggregator) : this(eventAggregator, default(TFilter)) { }

        public GenericPubBindableBase(IEventAggregator eventAggregator, TFilter filter) : base(eventAggregator)
          {
            Filter = filter;
          }

        #endregion

        #region Properties

        protected TFilter Filter { get; private set; }

        #endregion

        #region Methods

        protected void RaiseOnPropertyChanged(TValue value, [CallerMemberName()] String propertyName = null, Object sender = null)
          {
            TEventArgs eventArgs = CreateEventArgs(value, Filter, propertyName, sender);

            if(EventAggregator != null && eventArgs != null) { EventAggregator.GetEvent<TEvent>().Publish(eventArgs); }
          }

        protected virtual TEventArgs CreateEventArgs(TValue value, TFilter filter, [CallerMemberName()] String propertyName = null, Object sender = null)
          {
            // The argument order must match a public TEventArgs constructor of (TValue, TFilter,
            // String, Object).
            Object[] args = new object[] { value, filter, propertyName, sender };
            TEventArgs eventArgs = (TEventArgs) Activator.CreateInstance(typeof(TEventArgs), args);

            return eventArgs;
          }

        #region IDisposable Members

        private Boolean _Disposed;

        ~GenericPubBindableBase()
          {
            Dispose(false);
          }

        public void Dispose()
          {
            Dispose(true);
            GC.SuppressFinalize(this);
          }

        protected virtual void Dispose(Boolean disposing)
          {
            if(_Disposed) { return; }

            if(disposing)
              {
              }

            SetEventAggregator(null);
            _Disposed = true;
          }

        #endregion

        #endregion
      }
  }

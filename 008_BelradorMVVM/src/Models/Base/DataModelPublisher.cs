/*
 * Publishes each property change of a wrapped data model as an event on a Prism event aggregator,
 * with the property's value converted to TValue and, in the second class, tagged with a filter
 * value. The model sits in a DataModelSubscriptionWrapper, which caches the publishable property
 * names and forwards the model's PropertyChanged. The publisher subscribes once to the wrapper, so
 * replacing the model through StartPublishing or StopPublishing needs no resubscription. Each
 * forwarded change passes through PublishPropertyChanged, which skips a null model, a null
 * aggregator or an uncached name, and logs failures instead of throwing. Optionally, the change is
 * also re-raised as this object's own PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

using Belrador.Logging;
using Belrador.MVVM.Events;
using Belrador.MVVM.Utils.Reflection;

using Prism.Events;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace Belrador.MVVM.Models.Base
  {
    public abstract class DataModelPublisher<TDataModel, TEvent, TEventArgs, TValue> : GenericPubBindableBase<TEvent, TEventArgs, TValue>, IDataModelPublisher<TDataModel>
      where TDataModel : class, INotifyPropertyChanged, new()
      where TEvent : PubSubEvent<TEventArgs>, new()
      where TEventArgs : GenericChangedEventArgs<TValue>, new()

      {
        #region Fields

        private const String ERROR_LOG_PATH = @"C:\SmartLabs\Data\ErrorLogs\DataModelPublisherErrorLog.txt";

        /// <summary>
        /// False by default, so the publisher raises no PropertyChanged of its own until
        /// EnableOnPropertyChangedRebroadcast is called.
        /// </summary>
        private Boolean _CanRebroadcast;
        /// <summary>
        /// Created in the constructor and disposed in Dispose, then set to null, so DataModel must
        /// not be read after disposal.
        /// </summary>
        private DataModelSubscriptionWrapper<TDataModel> _DataModelWrapper;
        private Boolean _Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// A null aggregator is accepted; publishing does nothing until SetEventAggregator supplies
        /// one.
        /// </summary>
        public DataModelPublisher() : this(null) { }

        /// <summary>
        /// Starts with a new default model, so RepublishAll has values to read before
        /// StartPublishing is called.
        /// </summary>
        public DataModelPublisher(IEventAggregator eventAggregator) : this(eventAggregator, new TDataModel())
          {
          }

        public DataModelPublisher(IEventAggregator eventAggregator, TDataModel initialModel) : base(eventAggregator)
          {
            _DataModelWrapper = new DataModelSubscriptionWrapper<TDataModel>(initialModel);
            SubscribeToDataModelWrapperPropertyChanged();
          }

        #endregion

        #region Properties

        protected TDataModel DataModel
          {
            get
              {
                return _DataModelWrapper.DataModel;
              }

            private set
              {
                _DataModelWrapper.SetDataModel(value);
              }
          }

        #endregion

        #region Methods

        public void DisableOnPropertyChangedRebroadcast()
          {
            _CanRebroadcast = false;
          }

        public void EnableOnPropertyChangedRebroadcast()
          {
            _CanRebroadcast = true;
          }

        public virtual void RepublishAll()
          {
            // Each cached name is converted and guarded separately, so one failing property is
            // logged while the rest are still published.
            if(DataModel == null) { return; }

            foreach(String propertyName in _DataModelWrapper.DataModelPropertyInfoByName.Keys)
              {
                PublishPropertyChanged(propertyName);
              }
          }

        public void SetEventAggregator(IEventAggregator eventAggregator)
          {
            base.SetEventAggregator(eventAggregator);
          }

        public virtual void StartPublishing(TDataModel dataModel)
          {
            // A null model is ignored here; StopPublishing is the way to detach.
            if(dataModel == null) { return; }

            DataModel = dataModel;
          }

        public virtual void StopPublishing()
          {
            // Setting null makes the wrapper unsubscribe from the old model, and
            // PublishPropertyChanged then returns early.
            DataModel = default(TDataModel);
          }



        private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
          {
            // The wrapper forwards every name the model reports; uncached names return early in
            // PublishPropertyChanged, while a null name reaches ContainsKey, throws there and ends
            // in the catch.
            PublishPropertyChanged(e.PropertyName);

            if(_CanRebroadcast)
              {
                RaisePropertyChanged(e.PropertyName);
              }
          }

        private void PublishPropertyChanged(String propertyName)
          {
            try
              {
                if(DataModel == null) { return; }
                if(EventAggregator == null) { return; }
                if(!_DataModelWrapper.DataModelPropertyInfoByName.ContainsKey(propertyName)) { return; }

                PropertyInfo propertyInfo = _DataModelWrapper.DataModelPropertyInfoByName[propertyName];
                // TryChangeType reads the property from the current model and converts it to
                // TValue; if it yields null while TValue is a value type, the cast below throws
                // and the error is logged instead of published.
                Object value = ReflectionHelper.TryChangeType(propertyInfo, DataModel, typeof(TValue));

                // The sender is passed as null, and the event aggregator comes from the base
                // class.
                RaiseOnPropertyChanged((TValue) value, propertyName, null);
              }
            catch(Exception ex)
              {
                // Failures go to a fixed log file and to Trace and are then swallowed, so
                // DataModel_PropertyChanged still goes on to the rebroadcast step.
                ExceptionLogger.WriteToFile($"PublishPropertyChanged: Data Model Type is {typeof(TDataModel).Name}", ex, ERROR_LOG_PATH, true, false);
                Trace.WriteLine($"{ex.Message}");
                Trace.WriteLine($"{ex.StackTrace}");
              }
          }

        private void SubscribeToDataModelWrapperPropertyChanged()
          {
            if(_DataModelWrapper != null)
              {
                _DataModelWrapper.PropertyChanged += DataModel_PropertyChanged;
              }
          }

        private void UnsubscribeFromDataModelPropertyChanged()
          {
            if(_DataModelWrapper != null)
              {
                _DataModelWrapper.PropertyChanged -= DataModel_PropertyChanged;
              }
          }

        #region IDisposable Members

        protected override void Dispose(Boolean disposing)
          {
            if(!_Disposed)
              {
                if(disposing)
                  {
                    // Unsubscribing before disposing the wrapper stops forwarded changes during
                    // teardown; the base Dispose then clears the aggregator, and a repeated call
                    // skips straight to the base.
                    UnsubscribeFromDataModelPropertyChanged();

                    if(_DataModelWrapper != null)
                      {
                        _DataModelWrapper.Dispose();
                      }
                  }

                _DataModelWrapper = null;

                _Disposed = true;
              }

            base.Dispose(disposing);
          }

        #endregion

        #endregion Methods
      }



    /// <summary>
    /// Follows the same publishing flow as the class above, but every event args also carries the
    /// Filter given at construction; here StartPublishing and StopPublishing are not virtual, and
    /// names are checked against the cache before publishing.
    /// </summary>
    public abstract class DataModelPublisher<TDataModel, TEvent, TEventArgs, TValue, TFilter> : GenericPubBindableBase<TEvent, TEventArgs, TValue, TFilter>, IDataModelPublisher<TDataModel>
      where TDataModel : class, INotifyPropertyChanged, new()
      where TEvent : PubSubEvent<TEventArgs>, new()
      where TEventArgs : GenericChangedEventArgs<TValue, TFilter>, new()
      {
        #region Fields

        private const String ERROR_LOG_PATH = @"C:\SmartLabs\Data\ErrorLogs\DataModelPublisherErrorLog.txt";

        private Boolean _CanRebroadcast;
        private DataModelSubscriptionWrapper<TDataModel> _DataModelWrapper;
        private Boolean _Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults to no aggregator and default(TFilter), for example null for a reference-type
        /// filter.
        /// </summary>
        public DataModelPublisher() : this(null, default(TFilter))
          {
          }

        public DataModelPublisher(IEventAggregator eventAggregator, TFilter filter) : this(eventAggregator, filter, new TDataModel())
          {
          }

        public DataModelPublisher(IEventAggregator eventAggregator, TFilter filter, TDataModel initialModel) : base(eventAggregator, filter)
          {
            _DataModelWrapper = new DataModelSubscriptionWrapper<TDataModel>(initialModel);
            SubscribeToDataModelWrapperPropertyChanged();
          }

        #endregion

        #region Properties

        protected TDataModel DataModel
          {
            get
              {
                return _DataModelWrapper.DataModel;
              }

            private set
              {
                _DataModelWrapper.SetDataModel(value);
              }
          }

        #endregion

        #region Methods

        public void DisableOnPropertyChangedRebroadcast()
          {
            _CanRebroadcast = false;
          }

        public void EnableOnPropertyChangedRebroadcast()
          {
            _CanRebroadcast = true;
          }

        public virtual void RepublishAll()
          {
            if(DataModel == null) { return; }

            foreach(String propertyName in _DataModelWrapper.DataModelPropertyInfoByName.Keys)
              {
                PublishPropertyChanged(propertyName);
              }
          }

        public void SetEventAggregator(IEventAggregator eventAggregator)
          {
            base.SetEventAggregator(eventAggregator);
          }

        public void StartPublishing(TDataModel dataModel)
          {
            if(dataModel == null) { return; }

            DataModel = dataModel;
          }

        public void StopPublishing()
          {
            DataModel = default(TDataModel);
          }



        private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
          {
            // Checking here keeps null and uncached names away from PublishPropertyChanged, while
            // the rebroadcast below still forwards every name, null included.
            if(e.PropertyName != null && _DataModelWrapper.DataModelPropertyInfoByName.ContainsKey(e.PropertyName))
              {
                PublishPropertyChanged(e.PropertyName);
              }

            if(_CanRebroadcast)
              {
                RaisePropertyChanged(e.PropertyName);
              }
          }

        private Boolean IsNullableType(Type type)
          {
            return (type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)));
          }

        private void PublishPropertyChanged(String propertyName)
          {
            try
              {
                if(DataModel == null) { return; }
                if(EventAggregator == null) { return; }
                if(!_DataModelWrapper.DataModelPropertyInfoByName.ContainsKey(propertyName)) { return; }

                PropertyInfo propertyInfo = _DataModelWrapper.DataModelPropertyInfoByName[propertyName];
                Object value = ReflectionHelper.TryChangeType(propertyInfo, DataModel, typeof(TValue));

                // Filter is added by the base class from the value fixed in its constructor.
                RaiseOnPropertyChanged((TValue) value, propertyName, null);
              }
            catch(Exception ex)
              {
                ExceptionLogger.WriteToFile($"PublishPropertyChanged: Data Model Type is {typeof(TDataModel).Name}", ex, ERROR_LOG_PATH, true, false);
                Trace.WriteLine($"{ex.Message}");
                Trace.WriteLine($"{ex.StackTrace}");
              }
          }

        private void SubscribeToDataModelWrapperPropertyChanged()
          {
            if(_DataModelWrapper != null)
              {
                _DataModelWrapper.PropertyChanged += DataModel_PropertyChanged;
              }
          }

        private void UnsubscribeFromDataModelPropertyChanged()
          {
            if(_DataModelWrapper != null)
              {
                _DataModelWrapper.PropertyChanged -= DataModel_PropertyChanged;
              }
          }

        #region IDisposable Members

        protected override void Dispose(Boolean disposing)
          {
            if(!_Disposed)
              {
                if(disposing)
                  {
                    // Same teardown order as above: detach from the wrapper, dispose it, then let
                    // the base clear the aggregator.
                    UnsubscribeFromDataModelPropertyChanged();

                    if(_DataModelWrapper != null)
                      {
                        _DataModelWrapper.Dispose();
                      }
                  }

                _DataModelWrapper = null;

                _Disposed = true;
              }

            base.Dispose(disposing);
          }

        #endregion

        #endregion Methods
      }
  }

using Belrador.MVVM.Events;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Utils.Reflection;
using Prism.Events;
using System;
using System.Reflection;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// ViewModel that subscribes to 1 specific propertyeventpayload of an event in 
    /// a third party publisher, and maintains a reference to
    /// a specific data model class which is updated in the event handling process.
    /// </summary>
    /// <typeparam name="TDataModel"></typeparam>
    /// <typeparam name="TEvent"></typeparam>
    /// <typeparam name="TEventArgs"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public abstract class DataModelSubscriber<
        TDataModel, TEvent, TEventArgs, TValue>
        : SubViewModelBase<TEvent, TEventArgs>, IDisposable

        where TDataModel : class, IFileModel<TDataModel>, System.ComponentModel.INotifyPropertyChanged, new()

        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, new()
    {
        #region Constants
        /// <summary>
        /// Errors raised while applying published values are written to this fixed file.
        /// </summary>
        private const string ERROR_LOG_PATH =
            @"C:\ZennoNor\Data\ErrorLogs\DataModelSubscriberErrorLog.txt";
        #endregion Constants

        #region Fields
        #region References
        private DataModelSubscriptionWrapper<TDataModel> _DataModelWrapper;
        #endregion References

        #region IDisposable
        private bool _Disposed;
        #endregion IDisposable
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Constructor for a model without an event aggregator and without subscription.
        /// </summary>
        public DataModelSubscriber() : this(null, false) 
        { DataModel.SetDefaultValues(); }

        /// <summary>
        /// Creates a fresh model for the wrapper, so the default values of the parameterless
        /// constructor are not applied here.
        /// </summary>
        public DataModelSubscriber(IEventAggregator eventAggregator, bool isAutoSubscribe = true) :
            this(eventAggregator, new TDataModel(), isAutoSubscribe)
        { }

        /// <summary>
        /// Constructor allowing for the initial filter to be specified,
        /// the subscription can be specified as 'lazy' and the underlying
        /// model initial value can be specified.
        /// </summary>
        public DataModelSubscriber(IEventAggregator eventAggregator, TDataModel initialModel, 
        bool isAutoSubscribe = true) : base(eventAggregator, false)
        {
            // If no initial model is passed in then a 
            // default one is created automatically
            _DataModelWrapper = new DataModelSubscriptionWrapper<TDataModel>(initialModel);

            // Subscribes before the optional event subscription so model changes caused by the
            // first published values are already forwarded.
            SubscribeToDataModelPropertyChanged();

            if (isAutoSubscribe)
                SubscribeToEventAggregator();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Returns the value of the data model's implemented ShallowClone method.
        /// </summary>
        /// <returns></returns>
        public virtual TDataModel ShallowCloneOfUnderLyingModel()
        {
            return DataModel.ShallowClone();
        }

        /// <summary>
        /// Is called when the data model reacts to an event sent by the configured publisher.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnChangeCallBack(TEventArgs e)
        {
            // If no model is set, nothing can be set..
            if (DataModel == null)
                return;

            try
            {
                PropertyInfo pi;

                // If the wrapper does not contain the property changed name, throw an exception..
                if (!_DataModelWrapper.DataModelPropertyInfoByName.ContainsKey(e.PropertyName))
                {
                    var modelType = DataModel.GetType();
                    throw new Exception(
                        $"The property name {e.PropertyName} does not exist in the property info dictionary of the data model {modelType.Name} of type {modelType.ToString()}");
                }

                // Else set the property of the model wrapped by name..
                pi = _DataModelWrapper.DataModelPropertyInfoByName[e.PropertyName];
                // A value that cannot be assigned to the property lands in the same catch and is
                // logged, not propagated to the publisher.
                ReflectionHelper.SetValue<TValue>(pi, DataModel, e.Value);
            }
            catch (Exception ex)
            {
                // Log and write to the trace the exceptions..                  
                Belrador.Logging.ExceptionLogger.WriteToFile(
                $"OnChangeCallBack: Data Model Type is {typeof(TDataModel).Name}", ex, ERROR_LOG_PATH, true, false);
                
                System.Diagnostics.Trace.WriteLine(ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Is called when a property of the data model changes..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Model property changes are re-raised under the same name, so views bind to this view
            // model with the model's property names.
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Subscribes to the data model's property changed.
        /// Only happens once on the construction of the data model.
        /// </summary>
        private void SubscribeToDataModelPropertyChanged()
        {
            // Data model wrapper should never be null..
            if(_DataModelWrapper != null)
                _DataModelWrapper.PropertyChanged += DataModel_PropertyChanged;
        }

        /// <summary>
        /// Unsubscribes from the data model's property changed.
        /// </summary>
        private void UnsubscribeFromDataModelPropertyChanged()
        {
            if (_DataModelWrapper != null)
                _DataModelWrapper.PropertyChanged -= DataModel_PropertyChanged;
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Returns the underlying data model being wrapped by the DataModelWrapper.
        /// </summary>
        protected TDataModel DataModel
        {
            get { return _DataModelWrapper.DataModel; }
            private set { _DataModelWrapper.SetDataModel(value); }
        }
        #endregion Properties

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromDataModelPropertyChanged();
                    _DataModelWrapper.Dispose();
                }

                // Cleared even when finalizing, so any later use of DataModel throws a null
                // reference exception.
                _DataModelWrapper = null;
                _Disposed = true;
            }

            // The base dispose is always called, even when this level was already disposed, so the
            // base class handles its own repeat calls.
            base.Dispose(disposing);
        }
        #endregion IDisposable
    }


    /// <summary>
    /// ViewModel that subscribes to 1 specific propertyeventpayload of an event in 
    /// a third party publisher, and maintains a reference to
    /// a specific data model class which is updated in the event handling process.
    /// </summary>
    /// <typeparam name="TDataModel"></typeparam>
    /// <typeparam name="TEvent"></typeparam>
    /// <typeparam name="TEventArgs"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public abstract class DataModelSubscriber<
        TDataModel, TEvent, TEventArgs, TValue, TFilter>
        : SubViewModelBase<TEvent, TEventArgs>, IDisposable

        where TDataModel : class, IFileModel<TDataModel>, System.ComponentModel.INotifyPropertyChanged, new()

        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue, TFilter>, new()
    {
        #region Constants
        private const string ERROR_LOG_PATH =
            @"C:\ZennoNor\Data\ErrorLogs\DataModelSubscriberErrorLog.txt";
        #endregion Constants

        #region Fields
        #region References
        private DataModelSubscriptionWrapper<TDataModel> _DataModelWrapper;
        #endregion References

        #region IDisposable
        private bool _Disposed;
        #endregion IDisposable
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Constructor for a model without an event aggregator and without subscription.
        /// </summary>
        public DataModelSubscriber() : this(null, default(TFilter), false)
        { DataModel.SetDefaultValues(); }

        public DataModelSubscriber(IEventAggregator eventAggregator, TFilter filter, bool isAutoSubscribe = true) :
            this(eventAggregator, filter, new TDataModel(), isAutoSubscribe)
        { }

        /// <summary>
        /// Constructor allowing for the initial filter to be specified,
        /// the subscription can be specified as 'lazy' and the underlying
        /// model initial value can be specified.
        /// </summary>
        public DataModelSubscriber(IEventAggregator eventAggregator, TFilter filter, 
        TDataModel initialModel, bool isAutoSubscribe = true) : base(eventAggregator, false)
        {
            // If no initial model is passed in then a 
            // default one is created automatically
            _DataModelWrapper = new DataModelSubscriptionWrapper<TDataModel>(initialModel);

            // Set before any subscription, so the filter is in place before the first event can be
            // handled.
            Filter = filter;

            SubscribeToDataModelPropertyChanged();

            if (isAutoSubscribe)
                SubscribeToEventAggregator();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Returns the value of the data model's implemented ShallowClone method.
        /// </summary>
        /// <returns></returns>
        public TDataModel ShallowCloneOfUnderLyingModel()
        {
            return DataModel.ShallowClone();
        }

        /// <summary>
        /// Is called when the data model reacts to an event sent by the configured publisher.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnChangeCallBack(TEventArgs e)
        {
            // If no model is set, nothing can be set..
            if (DataModel == null)
                return;

            // If the data model's filter does not equal the event value..
            if (!Filter.Equals(e.Filter))
                return;

            try
            {
                PropertyInfo pi;

                // If the wrapper does not contain the property changed name, throw an exception..
                if (!_DataModelWrapper.DataModelPropertyInfoByName.ContainsKey(e.PropertyName))
                {
                    var modelType = DataModel.GetType();
                    throw new Exception(
                        $"The property name {e.PropertyName} does not exist in the property info dictionary of the data model {modelType.Name} of type {modelType.ToString()}");
                }

                // Else set the property of the model wrapped by name..
                pi = _DataModelWrapper.DataModelPropertyInfoByName[e.PropertyName];
                // Type mismatches and unknown names are logged here and never reach the publisher.
                ReflectionHelper.SetValue<TValue>(pi, DataModel, e.Value);
            }
            catch (Exception ex)
            {
                // Log and write to the trace the exceptions..                  
                Belrador.Logging.ExceptionLogger.WriteToFile(
                $"OnChangeCallBack: Data Model Type is {typeof(TDataModel).Name}", ex, ERROR_LOG_PATH, true, false);

                System.Diagnostics.Trace.WriteLine(ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Is called when a property of the data model changes..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Subscribes to the data model's property changed.
        /// Only happens once on the construction of the data model.
        /// </summary>
        private void SubscribeToDataModelPropertyChanged()
        {
            // Data model wrapper should never be null..
            if (_DataModelWrapper != null)
                _DataModelWrapper.PropertyChanged += DataModel_PropertyChanged;
        }

        /// <summary>
        /// Unsubscribes from the data model's property changed.
        /// </summary>
        private void UnsubscribeFromDataModelPropertyChanged()
        {
            if (_DataModelWrapper != null)
                _DataModelWrapper.PropertyChanged -= DataModel_PropertyChanged;
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Returns the underlying data model being wrapped by the DataModelWrapper.
        /// </summary>
        protected TDataModel DataModel
        {
            get { return _DataModelWrapper.DataModel; }
            private set { _DataModelWrapper.SetDataModel(value); }
        }
        protected TFilter Filter { get; private set; }
        #endregion Properties

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromDataModelPropertyChanged();
                    _DataModelWrapper.Dispose();
                }

                _DataModelWrapper = null;
                _Disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion IDisposable
    }
}

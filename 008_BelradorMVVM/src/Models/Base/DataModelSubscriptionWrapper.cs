/*
 * Holds one data model at a time, forwards its PropertyChanged events as its own, and caches a
 * read-only name-to-PropertyInfo map of TDataModel's public properties that lack
 * PublishIgnoreAttribute. The map depends only on the type and is built once per wrapper, so it
 * stays valid when models are swapped. The DataModel setter detaches from the old model before
 * attaching to the new one. DataModelPublisher subscribes to this wrapper and uses the map to
 * decide which names it publishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

using Belrador.Logging;
using Belrador.MVVM.Attributes;
using Belrador.MVVM.Utils.Reflection;

using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
  {
    public sealed class DataModelSubscriptionWrapper<TDataModel> : BindableBase, IDisposable
      where TDataModel : class, INotifyPropertyChanged
      {
        #region Fields

        private const String ERROR_LOG_PATH = @"C:\SmartLabs\Data\ErrorLogs\DataModelSubscriptionWrapperErrorLog.txt";

        private TDataModel _DataModel;
        /// <summary>
        /// Set by every subscribe step, even for a null model; unsubscribing then finds nothing to
        /// detach.
        /// </summary>
        private Boolean _IsSubscribed;
        private Boolean _Disposed;

        #endregion

        #region Constructors

        public DataModelSubscriptionWrapper()
          {
            CacheDataModelPropertyInfo();
          }

        public DataModelSubscriptionWrapper(TDataModel initialModel)
          {
            CacheDataModelPropertyInfo();
            DataModel = initialModel;
          }

        #endregion

        #region Properties

        internal TDataModel DataModel
          {
            get
              {
                return _DataModel;
              }
            private set
              {
                // Unsubscribing must come before the field changes, because it removes the handler
                // from whatever DataModel currently returns.
                UnsubscribeFromDataModelPropertyChanged();
                _DataModel = value;
                SubscribeToDataModelPropertyChanged();
              }
          }

        /// <summary>
        /// Stays null if caching fails or finds no properties, so readers must cope with null.
        /// </summary>
        internal ReadOnlyDictionary<String, PropertyInfo> DataModelPropertyInfoByName { get; private set; }

        #endregion

        #region Methods

        internal void SetDataModel(TDataModel dataModel)
          {
            DataModel = dataModel;
          }



        private void CacheDataModelPropertyInfo()
          {
            try
              {
                PropertyInfo[] propertyInfos = ReflectionHelper.GetPublicProperties(typeof(TDataModel));

                if(propertyInfos == null) { return; }

                Dictionary<String, PropertyInfo> propertyInfoByName = new Dictionary<String, PropertyInfo>();

                List<PropertyInfo> dataModelIgnoreProperties = typeof(TDataModel).GetRuntimeProperties()
                                                                                 .Where(c => c.GetCustomAttributes(typeof(PublishIgnoreAttribute)).Any()).ToList();

                foreach(PropertyInfo propertyInfo in propertyInfos)
                  {
                    // Ignored properties are matched by PropertyInfo equality against the runtime
                    // property list; a duplicate name makes Add throw, and the catch then leaves
                    // the map null.
                    if(dataModelIgnoreProperties.Contains(propertyInfo))
                      {
                        continue;
                      }
                    propertyInfoByName.Add(propertyInfo.Name, propertyInfo);
                  }

                DataModelPropertyInfoByName = new ReadOnlyDictionary<String, PropertyInfo>(propertyInfoByName);
              }
            catch(Exception ex)
              {
                // Errors are logged and swallowed, so construction still succeeds without a map.
                ExceptionLogger.WriteToFile($"CacheDataModelPropertyInfo: Data Model Type is {typeof(TDataModel).Name}", ex, ERROR_LOG_PATH, true, false);
              }
          }

        private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
          {
            // Re-raising under the same name lets subscribers stay attached to the wrapper across
            // model swaps.
            RaisePropertyChanged(e.PropertyName);
          }

        private void SubscribeToDataModelPropertyChanged()
          {
            if(_IsSubscribed) { UnsubscribeFromDataModelPropertyChanged(); }
            if(DataModel != null) { DataModel.PropertyChanged += DataModel_PropertyChanged; }

            _IsSubscribed = true;
          }

        private void UnsubscribeFromDataModelPropertyChanged()
          {
            if(!_IsSubscribed) { return; }
            if(DataModel != null) { DataModel.PropertyChanged -= DataModel_PropertyChanged; }

            _IsSubscribed = false;
          }

        #region IDisposable Members

        ~DataModelSubscriptionWrapper()
          {
            Dispose(false);
          }

        public void Dispose()
          {
            Dispose(true);
            GC.SuppressFinalize(this);
          }

        /// <summary>
        /// The finalizer path skips unsubscribing because it must not touch other managed objects;
        /// both paths drop the map and the model, so later reads return null.
        /// </summary>
        private void Dispose(Boolean disposing)
          {
            if(_Disposed) { return; }

            if(disposing)
              {
                UnsubscribeFromDataModelPropertyChanged();
              }

            DataModelPropertyInfoByName = null;
            _DataModel = default(TDataModel);
            _Disposed = true;
          }

        #endregion

        #endregion Methods
      }
  }

/*
 * Base view model for diagnostics screens that reads configuration values from a ConfigurationSub
 * and re-raises that object's change notifications on itself. The event-aggregator constructor
 * builds an ErrorPublisher and the sub, reflects the runtime type's public properties, then
 * subscribes. Dispose undoes the subscription and disposes the sub.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.MVVM.ViewModels.Base;
using Belrador.MVVM.Utils.Reflection;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Infrastructure.Enums;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Prism.Mvvm;

namespace Brivabex.Modules.Diagnostics.ViewModels
{
    public abstract class DiagnosticsViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region Constructors
        /// <summary>
        /// On this path no ErrorPublisher is created and no subscription is made, so changes from
        /// the sub are not forwarded.
        /// </summary>
        public DiagnosticsViewModelBase()
        {
            if (IsDesignTime )return;
            _ConfigSub = new ConfigurationSub();
            _Properties = ReflectionHelper.GetPublicProperties(GetType()).ToList();
        }

        public DiagnosticsViewModelBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            if (IsDesignTime) return;

            Initialize();
        }
        #endregion

        #region Properties
        protected ErrorPublisher ErrorPublisher { get; private set; }

        private ConfigurationSub _ConfigSub;

        private List<PropertyInfo> _Properties;

        public bool HasLoopValve => _ConfigSub.HasLoopValve;

        public E7200Types E7200Value => _ConfigSub.E7200Value;

        public E7650Types E7650Value => _ConfigSub.E7650Value;

        #endregion

        #region Methods
        #region Protected Methods
        private void Initialize()
        {
            ErrorPublisher = new ErrorPublisher(EventAggregator, "Diagnostics", "Default");
            _ConfigSub = new ConfigurationSub(EventAggregator);
            // GetType() is the runtime type, so the list holds the derived class's public
            // properties, which ConfigSub_PropertyChanged matches names against.
            _Properties = ReflectionHelper.GetPublicProperties(GetType()).ToList();

            // Subscribing comes last because the handler reads _Properties, which must be filled
            // before the first event arrives.
            SubscribeToEvents();
        }
        
        #endregion

        #region Private Methods
        private void SubscribeToEvents()
        {
            _ConfigSub.PropertyChanged += ConfigSub_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            _ConfigSub.PropertyChanged -= ConfigSub_PropertyChanged;
        }
        #endregion

        #region Event Handlers
        private void ConfigSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A name the sub reports that this instance does not expose publicly is dropped rather
            // than re-raised.
            if (_Properties.Any(x => x.Name == e.PropertyName)) RaisePropertyChanged(e.PropertyName);
        }
        #endregion
        #endregion

        #region IDisposable
        /// <summary>
        /// The finalizer passes false, so only the flag is set and the sub is not touched.
        /// </summary>
        ~DiagnosticsViewModelBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        public virtual void Dispose( bool disposing )
        {
            // Repeated calls return here, so the sub is disposed at most once.
            if (_Disposed) return;

            if (disposing)
            {
                UnsubscribeFromEvents();
                _ConfigSub?.Dispose();
            }

            _Disposed = true;
        }

        private bool _Disposed = false;
        #endregion
    }
}

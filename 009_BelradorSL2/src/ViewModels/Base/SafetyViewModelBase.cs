/*
 * Mirrors the safety trip flag of one named component. The constructor stores the name and calls
 * the inherited SubscribeToEvents. OnChangeCallBack ignores events for other names and copies the
 * flag into IsSafetyTripped, which raises property change. The board number is not checked. In
 * design time nothing is subscribed and the name stays null.
 */
using System;

using Prism.Events;

using Belrador.MVVM.Events;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;

namespace Belrador.SL2.ViewModels.Base
{
    public abstract partial class SafetyViewModelBase : SubViewModelBase<SafetyEvent, SafetyEventArgs>, IDisposable
    {
        #region VARIABLES
        private readonly string _ComponentName;
        private bool _IsSafetyTripped;
        private bool _Disposed;
        #endregion

        #region CONSTRUCTORS
        public SafetyViewModelBase(IEventAggregator eventAggregator, string componentName)
            : base(eventAggregator, true)
        {
            if (IsDesignTime)
                return;

            _ComponentName = componentName;

            SubscribeToEvents();
        }
        #endregion

        #region PROPERTYS
        public bool IsSafetyTripped
        {
            get { return _IsSafetyTripped; }
            private set { SetProperty(ref _IsSafetyTripped, value, nameof(IsSafetyTripped)); }
        }
        #endregion

        #region SUBSCRIPTION

        protected override void OnChangeCallBack(SafetyEventArgs e)
        {
            if (_ComponentName != e.PropertyName)
                return;

            IsSafetyTripped = e.Value;
        }

        #endregion


        #region DISPOSABLE
        /// <summary>
        /// The _Disposed guard makes a second call return before reaching UnsubscribeFromEvents or
        /// base.Dispose().
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                UnsubscribeFromEvents();
            }


            _Disposed = true;

            // Calls the public base Dispose rather than base.Dispose(disposing).
            base.Dispose();
        }

        #endregion


    }
}

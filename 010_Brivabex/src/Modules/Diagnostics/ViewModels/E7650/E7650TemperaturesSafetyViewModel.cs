using Brivabex.Infrastructure.ViewModels;
using Belrador.SLX.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
    /// <summary>
    /// Groups one safety view model per temperature zone; each is keyed by a zone name string.
    /// </summary>
    public class E7650TemperaturesSafetyViewModel : BelradorViewModelBase, IDisposable
    {
        #region Constructor(s)
        public E7650TemperaturesSafetyViewModel()
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        internal E7650TemperaturesSafetyViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            if (IsDesignTime)
            {
                return;
            }

            // Initialize runs only at runtime, so in the designer all eight safety properties stay
            // null.
            Initialize();
        }
        #endregion Constructor(s)

        #region Properties
        public TemperatureSafetyViewModel GripperSafety
        {
            get;
            private set;
        }


        public TemperatureSafetyViewModel TransferLineSafety
        {
            get;
            private set;
        }


        public TemperatureSafetyViewModel OvenSafety
        {
            get;
            private set;
        }
        public TemperatureSafetyViewModel Aux1Safety
        {
            get;
            private set;
        }
        public TemperatureSafetyViewModel LoopSafety
        {
            get;
            private set;
        }
        public TemperatureSafetyViewModel JunctionSafety
        {
            get;
            private set;
        }
        public TemperatureSafetyViewModel TransferLineTo7200Safety
        {
            get;
            private set;
        }
        public TemperatureSafetyViewModel Aux2Safety
        {
            get;
            private set;
        }
        #endregion Properties

        #region Initialize
        /// <summary>
        /// The names passed must match the zone names in TemperatureZonesViewModel, such as
        /// "TransferLineTo7200", or the safety view will not pair with its zone.
        /// </summary>
        private void Initialize()
        {
            GripperSafety = new TemperatureSafetyViewModel(EventAggregator, "Gripper");
            TransferLineSafety = new TemperatureSafetyViewModel(EventAggregator, "TransferLine");
            OvenSafety = new TemperatureSafetyViewModel(EventAggregator, "Oven");
            Aux1Safety = new TemperatureSafetyViewModel(EventAggregator, "Aux1");
            LoopSafety = new TemperatureSafetyViewModel(EventAggregator, "Loop");
            JunctionSafety = new TemperatureSafetyViewModel(EventAggregator, "Junction");
            TransferLineTo7200Safety = new TemperatureSafetyViewModel(EventAggregator, "TransferLineTo7200");
            Aux2Safety = new TemperatureSafetyViewModel(EventAggregator, "Aux2");
        }
        #endregion Initialize

        #region Dispose
        /// <summary>
        /// Set once, so repeated Dispose calls release the eight children only once.
        /// </summary>
        private bool _Disposed;

        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer in this class, so SuppressFinalize has no finalizer here to
            // skip.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Standard Dispose pattern with boolean value indicating whether or not
        ///     the method was called programmatically or in response to the finalizer call.
        /// </summary>
        /// <param name="disposing">
        ///     If set to true then the method has been called directly or indirectly
        ///     by a user's code.  Managed and unmanaged resources can be disposed. 
        ///     If set to false then the method has been called by the 
        ///     runtime from inside the finalizer so only unmanaged resources should
        ///     be disposed.
        /// </param>
        /// <remarks>
        ///     If the disposing parameter equals false then the method has been called by
        ///     the runtime from inside the finalize method.  You should not refrence (access)
        ///     any managed object in the finalizer.
        /// </remarks>
        private void Dispose(bool disposing)
        {
            // Children are disposed only when disposing is true; the false branch does nothing.
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Dispose managed objects
                    GripperSafety?.Dispose();
                    TransferLineSafety?.Dispose();
                    OvenSafety?.Dispose();
                    Aux1Safety?.Dispose();
                    LoopSafety?.Dispose();
                    JunctionSafety?.Dispose();
                    TransferLineTo7200Safety?.Dispose();
                    Aux2Safety?.Dispose();
                }

                _Disposed = true;
            }
        }
        #endregion Dispose
    }
}

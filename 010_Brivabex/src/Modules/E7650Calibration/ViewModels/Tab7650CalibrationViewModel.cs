/*
 * Builds the calibration tab's view model from three child view models passed to the internal
 * constructor, and exposes them as read-only properties for binding. The public parameterless
 * constructor passes a null event aggregator and sets no children. Dispose runs only once, guarded
 * by a flag, and disposes the fixed-positions and configuration children; the UniCal child is not
 * disposed here.
 */
using System;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.E7650Calibration.ViewModels
{
    public sealed class Tab7650CalibrationViewModel : BelradorViewModelBase, IDisposable
    {
        /// <summary>
        /// Leaves all three child properties null, which is why Dispose uses null-conditional
        /// calls.
        /// </summary>
        public Tab7650CalibrationViewModel() : base(null)
        {
            if (IsDesignTime) { }
        }


        internal Tab7650CalibrationViewModel(IEventAggregator eventAggregator, UniCal7650ViewModel uniCal7650ViewModel, FixedPositionsViewModel fixedPositionsViewModel, ConfigurationViewModel configurationViewModel) : base(eventAggregator)
        {
            // At design time the children stay null.
            if (IsDesignTime) return;
            UniCal7650ViewModel = uniCal7650ViewModel;
            FixedPositionsViewModel = fixedPositionsViewModel;
            ConfigurationViewModel = configurationViewModel;
        }


        public FixedPositionsViewModel FixedPositionsViewModel { get; private set; }
        public UniCal7650ViewModel UniCal7650ViewModel { get; private set; }
        public ConfigurationViewModel ConfigurationViewModel { get; private set; }


        #region Dispose

        private bool _Disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here, so each child is disposed at most once.
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                FixedPositionsViewModel?.Dispose();
                ConfigurationViewModel?.Dispose();
            }
            _Disposed = true;
        }
        #endregion Dispose
    }
}

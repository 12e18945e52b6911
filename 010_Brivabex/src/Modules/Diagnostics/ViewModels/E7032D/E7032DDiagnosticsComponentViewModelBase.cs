using System;
using Brivabex.Models.Instruments;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    /// <summary>
    /// E7032 diagnosctics component view model base.
    /// </summary>
    public abstract class E7032DDiagnosticsComponentViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region Members

        /// <summary>
        /// Instrument 7032 D.
        /// </summary>
        private readonly Instrument7032D _Instrument;

        #endregion
        /// <summary>
        /// Dispose switch for tracking when objects are disposed.
        /// </summary>
        private bool _Disposed;

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public E7032DDiagnosticsComponentViewModelBase()
        { }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="eventAggregator"> event aggregator. </param>
        /// <param name="instrument"> instrument containing the value of type Instrument </param>
        internal E7032DDiagnosticsComponentViewModelBase(IEventAggregator eventAggregator, Instrument instrument):base(eventAggregator)
        {
            // A null instrument throws a NullReferenceException here rather than an
            // ArgumentNullException. The 7032D instance is shared with the derived view models,
            // which fetch it again through the same path.
            _Instrument = instrument.RotaryAutoSamplers.Instrument7032D;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Gets if can execute.
        /// </summary>
        /// <returns> boolean indicating whether commands can execute. </returns>
        internal bool CanExecute(object arg)
        {
            // When the base was built with the parameterless constructor, _Instrument is null and
            // this throws if a command asks it.
            return _Instrument.IsCommunicating;
        }

        internal bool GetBoolParameter(object arg)
        {
            // A null or unparsable parameter is read as false, so toggles default to off.
            if (arg == null)
            {
                return false;
            }

            var success = bool.TryParse(arg.ToString(), out var value);

            return success ? value : false;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes objects and resources within this view model.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the objects and resources within the specified instance.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // The shared 7032D is left to the program's instrument, which shuts it down.
                }

                _Disposed = true;
            }
        }
        #endregion
    }
}

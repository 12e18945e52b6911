/*
 * Groups one temperature safety view model per temperature zone, creating them at runtime and
 * disposing them together. The constructor that takes an event aggregator builds all twelve
 * children, each keyed by a zone name string matching a TemperatureZones property name. The
 * design-time path creates none and leaves every child property null.
 */
namespace Brivabex.Infrastructure.ViewModels
{
    using System;
    using Belrador.MVVM.ViewModels.Base;
    using Prism.Events;

    public class TemperaturesSafetyViewModel : BelradorViewModelBase, IDisposable
    {
        #region Fields

        private bool _Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless constructor creates no children, so every safety property stays null.
        /// </summary>
        public TemperaturesSafetyViewModel()
        {
            if (this.IsDesignTime)
            {
            }
        }

        public TemperaturesSafetyViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // At design time initialization is skipped, so no child view models are created.
            if (this.IsDesignTime) { return; }
            this.Initialize();
        }

        #endregion

        #region Properties

        public TemperatureSafetyViewModel Trap1Safety { get; private set; }

        public TemperatureSafetyViewModel M1BulkHeadSafety { get; private set; }

        public TemperatureSafetyViewModel BackRotarySafety { get; private set; }

        public TemperatureSafetyViewModel GCTransferLineSafety { get; private set; }

        public TemperatureSafetyViewModel Trap2Safety { get; private set; }

        public TemperatureSafetyViewModel M2BulkHeadSafety { get; private set; }

        public TemperatureSafetyViewModel FrontRotarySafety { get; private set; }

        public TemperatureSafetyViewModel SampleTransferLineSafety { get; private set; }

        public TemperatureSafetyViewModel CryoTrap1Safety { get; private set; }

        public TemperatureSafetyViewModel CryoTrap2Safety { get; private set; }

        public TemperatureSafetyViewModel CryoTrap3Safety { get; private set; }

        public TemperatureSafetyViewModel C2TrapSafety { get; private set; }

        #endregion

        #region Methods

        private void Initialize()
        {
            // Each child shares this aggregator; the names are plain strings rather than nameof,
            // so renaming a zone property elsewhere does not update them.
            this.Trap1Safety = new TemperatureSafetyViewModel(this.EventAggregator, "Trap1");
            this.M1BulkHeadSafety = new TemperatureSafetyViewModel(this.EventAggregator, "M1BulkHead");
            this.BackRotarySafety = new TemperatureSafetyViewModel(this.EventAggregator, "BackRotary");
            this.GCTransferLineSafety = new TemperatureSafetyViewModel(this.EventAggregator, "GCTransferLine");
            this.Trap2Safety = new TemperatureSafetyViewModel(this.EventAggregator, "Trap2");
            this.M2BulkHeadSafety = new TemperatureSafetyViewModel(this.EventAggregator, "M2BulkHead");
            this.FrontRotarySafety = new TemperatureSafetyViewModel(this.EventAggregator, "FrontRotary");
            this.SampleTransferLineSafety = new TemperatureSafetyViewModel(this.EventAggregator, "SampleTransferLine");
            this.CryoTrap1Safety = new TemperatureSafetyViewModel(this.EventAggregator, "CryoTrap1");
            this.CryoTrap2Safety = new TemperatureSafetyViewModel(this.EventAggregator, "CryoTrap2");
            this.CryoTrap3Safety = new TemperatureSafetyViewModel(this.EventAggregator, "CryoTrap3");
            this.C2TrapSafety = new TemperatureSafetyViewModel(this.EventAggregator, "C2Trap");
        }

        public void Dispose()
        {
            // Releases the children, then SuppressFinalize stops any finalizer from running for
            // this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first do nothing.
            if (this._Disposed) { return; }
            if (disposing)
            {
                // Null-conditional calls cover the case where no children were created.
                this.Trap1Safety?.Dispose();
                this.M1BulkHeadSafety?.Dispose();
                this.BackRotarySafety?.Dispose();
                this.GCTransferLineSafety?.Dispose();
                this.Trap2Safety?.Dispose();
                this.M2BulkHeadSafety?.Dispose();
                this.FrontRotarySafety?.Dispose();
                this.SampleTransferLineSafety?.Dispose();
                this.CryoTrap1Safety?.Dispose();
                this.CryoTrap2Safety?.Dispose();
                this.CryoTrap3Safety?.Dispose();
                this.C2TrapSafety?.Dispose();
            }
            // The flag is set even when disposing is false, in which case no children are
            // released.
            this._Disposed = true;
        }

        #endregion
    }
}

/*
 * Builds the tray choices for a sequence and keeps their visibility in line with the instrument
 * configuration reported by a ConfigurationSub. Tray S is always shown. The other trays are shown
 * or hidden all together whenever a configuration property whose name starts with Inlet, IsFixed
 * or OvenType changes. The result depends on whether a 7650, a tower or any 7032, or a 7410 is
 * present, and on the fixed-tray and oven settings. The collection owns the ConfigurationSub, and
 * on Dispose it detaches from it and disposes it.
 */
#region Namespace Imports

using System.ComponentModel;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using Belrador.MVVM.Models.Base;
using Belrador.Instruments.AutoSamplers.E7650.Enums;

#endregion // Namespace Imports



namespace Brivabex.Modules.Sequence.ViewModels
{
    /// <summary>
    /// The sequence tray option collection.
    /// </summary>
    public class SequenceTrayOptionCollection : CollectionBase<SequenceTrayOption>
    {
        #region Fields

        /// <summary>
        /// The _config sub model.
        /// </summary>
        private readonly ConfigurationSub _ConfigSub;

        /// <summary>
        /// The _disposed.
        /// </summary>
        private bool _Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceTrayOptionCollection"/> class.
        /// </summary>
        /// <param name="eventAggregator">
        /// The event aggregator.
        /// </param>
        public SequenceTrayOptionCollection(IEventAggregator eventAggregator)
        {
            // The options are created before the collection is filled, and the handler is attached
            // last. Only S is given a visibility here, so the other trays keep
            // SequenceTrayOption's initial visibility until the first matching configuration
            // change.
            _ConfigSub = new ConfigurationSub(eventAggregator);
            InitializeTrayOptions();
            InitializeTrayOptionCollection();
            SubscribeToConfigSubModel();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Tray Option S.
        /// </summary>
        public SequenceTrayOption TrayOptionS { get; private set; }

        /// <summary>
        /// Gets the Tray Option T.
        /// </summary>
        public SequenceTrayOption TrayOptionT { get; private set; }

        /// <summary>
        /// Gets the Tray Option A.
        /// </summary>
        public SequenceTrayOption TrayOptionA { get; private set; }

        /// <summary>
        /// Gets the Tray Option B.
        /// </summary>
        public SequenceTrayOption TrayOptionB { get; private set; }

        /// <summary>
        /// Gets the Tray Option C.
        /// </summary>
        public SequenceTrayOption TrayOptionC { get; private set; }

        /// <summary>
        /// Gets the Tray Option D.
        /// </summary>
        public SequenceTrayOption TrayOptionD { get; private set; }

        /// <summary>
        /// Gets the Tray Option F.
        /// </summary>
        public SequenceTrayOption TrayOptionF { get; private set; }

        public SequenceTrayOption TrayOptionO { get; private set; }

        public SequenceTrayOption TrayOptionP { get; private set; }

        #endregion

        #region Methods

        private void SubConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any matching change recomputes every tray's visibility from the current
            // configuration, not only the tray tied to the changed property. A change reported
            // under another name, such as Has7650 alone, does not trigger a recompute.
            if (e.PropertyName.StartsWith("Inlet") || e.PropertyName.StartsWith("IsFixed") || e.PropertyName.StartsWith("OvenType"))
            {
                if (_ConfigSub.Has7650)
                {
                    TrayOptionA.IsVisible = true;
                    TrayOptionB.IsVisible = true;
                    TrayOptionF.IsVisible = true;
                    TrayOptionC.IsVisible = _ConfigSub.IsFixedCEnabled ? true : false;
                    TrayOptionD.IsVisible = _ConfigSub.IsFixedDEnabled ? true : false;
                    // Tray O follows the oven: it is hidden when the oven type is Disabled and
                    // shown for any other type.
                    TrayOptionO.IsVisible = _ConfigSub.OvenType == OvenTypes.Disabled ? false : true;
                }
                else
                {
                    // Without a 7650, all 7650-related trays are hidden regardless of the
                    // fixed-tray and oven settings.
                    TrayOptionA.IsVisible = false;
                    TrayOptionB.IsVisible = false;
                    TrayOptionF.IsVisible = false;
                    TrayOptionC.IsVisible = false;
                    TrayOptionD.IsVisible = false;
                    TrayOptionO.IsVisible = false;
                }

                // Trays T and P are decided independently of the 7650. With a tower or 7032 but no
                // 7650, only S and T are shown, plus P if a 7410 is present.
                if (this._ConfigSub.HasTowerOrAny7032)
                {
                    TrayOptionT.IsVisible = true;
                }
                else
                {
                    TrayOptionT.IsVisible = false;
                }

                if (this._ConfigSub.Has7410)
                {
                    TrayOptionP.IsVisible = true;
                }
                else
                {
                    TrayOptionP.IsVisible = false;
                }
            }
        }

        private void InitializeTrayOptions()
        {
            // Display names are the enum member names; for example, TrayTypes.S shows as "S".
            TrayOptionS = new SequenceTrayOption(TrayTypes.S);
            TrayOptionS.SetDisplayName(TrayTypes.S.ToString());
            TrayOptionS.IsVisible = true;

            TrayOptionT = new SequenceTrayOption(TrayTypes.T);
            TrayOptionT.SetDisplayName(TrayTypes.T.ToString());

            TrayOptionA = new SequenceTrayOption(TrayTypes.A);
            TrayOptionA.SetDisplayName(TrayTypes.A.ToString());

            TrayOptionB = new SequenceTrayOption(TrayTypes.B);
            TrayOptionB.SetDisplayName(TrayTypes.B.ToString());

            TrayOptionC = new SequenceTrayOption(TrayTypes.C);
            TrayOptionC.SetDisplayName(TrayTypes.C.ToString());

            TrayOptionD = new SequenceTrayOption(TrayTypes.D);
            TrayOptionD.SetDisplayName(TrayTypes.D.ToString());

            TrayOptionF = new SequenceTrayOption(TrayTypes.F);
            TrayOptionF.SetDisplayName(TrayTypes.F.ToString());

            TrayOptionO = new SequenceTrayOption(TrayTypes.O);
            TrayOptionO.SetDisplayName(TrayTypes.O.ToString());

            TrayOptionP = new SequenceTrayOption(TrayTypes.P);
            TrayOptionP.SetDisplayName(TrayTypes.P.ToString());
        }

        private void InitializeTrayOptionCollection()
        {
            // The collection order differs from the creation order: T is created second but added
            // last, after P.
            this.Add(TrayOptionS);
            this.Add(TrayOptionA);
            this.Add(TrayOptionB);
            this.Add(TrayOptionC);
            this.Add(TrayOptionD);
            this.Add(TrayOptionF);
            this.Add(TrayOptionO);
            this.Add(TrayOptionP);
            this.Add(TrayOptionT);
        }

        private void SubscribeToConfigSubModel()
        {
            this._ConfigSub.PropertyChanged += SubConfig_PropertyChanged;
        }

        private void UnsubscribeFromConfigSubModel()
        {
            this._ConfigSub.PropertyChanged -= SubConfig_PropertyChanged;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Same guarded pattern as the inlet collection: removing the handler and disposing the
            // ConfigurationSub happen once, while base.Dispose runs on every call.
            if (!this._Disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    this.UnsubscribeFromConfigSubModel();
                    this._ConfigSub?.Dispose();
                }

                this._Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}

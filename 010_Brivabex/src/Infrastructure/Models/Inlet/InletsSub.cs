/*
 * Holds the four inlet slots of an instrument setup and keeps a set of "is any inlet of this kind"
 * flags in step with the inlets' types. Construction fills the slots in one of three ways: with
 * single-can defaults, with a type read per position from a configuration, or with copies of
 * another IInlets. It then indexes the slots by position, subscribes to their change events when
 * an event aggregator is present, and computes the flags. After that, a change to any inlet's Type
 * property recomputes every flag. Dispose removes the subscriptions and disposes the four items.
 */
using System;
using System.Collections.Generic;
using Brivabex.Infrastructure.Enums;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.ComponentModel;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Configuration;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Infrastructure.Models.Inlet
{
    public sealed class InletsSub : EventAggregatorBindableBase, IInlets, IDisposable
    {
        #region Properties

        IInletItem IInlets.Inlet1 => Inlet1;

        IInletItem IInlets.Inlet2 => Inlet2;

        IInletItem IInlets.Inlet3 => Inlet3;

        IInletItem IInlets.Inlet4 => Inlet4;

        /// <summary>
        /// The four slots are set only during construction, and _InletsByPosition holds these same
        /// four objects, so the indexer, the subscriptions and the flags all work on them.
        /// </summary>
        public InletItemSub Inlet1 { get; private set; }

        public InletItemSub Inlet2 { get; private set; }

        public InletItemSub Inlet3 { get; private set; }

        public InletItemSub Inlet4 { get; private set; }

        /// <summary>
        /// This flag is recomputed from the inlet types like the others, but it and
        /// IsAnyInletA7032D also have public setters, so a value written from outside lasts only
        /// until the next inlet Type change.
        /// </summary>
        public bool IsAnyInletA7032
        {
            get => _IsAnyInletA7032;
            set => SetProperty(ref _IsAnyInletA7032, value);
        }

        public bool IsAnyInletA7032D {
            get => _IsAnyInletA7032D;
            set => SetProperty(ref _IsAnyInletA7032D, value);
        }

        public bool IsAnyInletA7410
        {
            get => _IsAnyInletA7410;
            private set => SetProperty(ref _IsAnyInletA7410, value);
        }

        public bool IsAnyInletA7650
        {
            get => _IsAnyInletA7650;
            private set => SetProperty(ref _IsAnyInletA7650, value);
        }

        public bool IsAnyInletATower
        {
            get => _IsAnyInletATower;
            private set => SetProperty(ref _IsAnyInletATower, value);
        }

        public bool IsAnyInletATowerOr7032
        {
            get => _IsAnyInletATowerOr7032;
            private set => SetProperty(ref _IsAnyInletATowerOr7032, value);
        }
        #endregion Properties

        #region Public Indexer

        /// <summary>
        /// A position missing from the dictionary falls back to Inlet1 instead of throwing. After
        /// construction all four positions are present, but after Dispose the dictionary is empty,
        /// so every lookup returns Inlet1.
        /// </summary>
        public InletItemSub this[InletPositionTypes index] => _InletsByPosition.ContainsKey(index) ? _InletsByPosition[index] : Inlet1;

        #endregion Public Indexer

        #region Public Methods
        IInlets IInlets.ShallowClone()
        {
            return ShallowClone();
        }

        /// <summary>
        /// The copy is built with no event aggregator, so the clone gets new InletItemSub copies of
        /// each inlet but no Type-change subscriptions. Its flags are computed once at construction
        /// and do not track later changes.
        /// </summary>
        public InletsSub ShallowClone()
        {
            return new InletsSub(null, this);
        }

        #endregion Public Methods

        #region CreateInlets Methods

        private void CreateInletsWithDefaultValues()
        {
            Inlet1 = new InletItemSub(EventAggregator, InletPositionTypes.One, InletTypes.SingleCan);
            Inlet2 = new InletItemSub(EventAggregator, InletPositionTypes.Two, InletTypes.SingleCan);
            Inlet3 = new InletItemSub(EventAggregator, InletPositionTypes.Three, InletTypes.SingleCan);
            Inlet4 = new InletItemSub(EventAggregator, InletPositionTypes.Four, InletTypes.SingleCan);
        }

        private void CreateInletsWithInitialValues(IConfigurationModel configuration)
        {
            Inlet1 = new InletItemSub(EventAggregator, InletPositionTypes.One, configuration.GetInletType(InletPositionTypes.One));
            Inlet2 = new InletItemSub(EventAggregator, InletPositionTypes.Two, configuration.GetInletType(InletPositionTypes.Two));
            Inlet3 = new InletItemSub(EventAggregator, InletPositionTypes.Three, configuration.GetInletType(InletPositionTypes.Three));
            Inlet4 = new InletItemSub(EventAggregator, InletPositionTypes.Four, configuration.GetInletType(InletPositionTypes.Four));
        }

        #endregion CreateInlets Methods


        #region Constructors

        /// <summary>
        /// This constructor takes the configuration overload of Initialize with null, which gives
        /// four single-can inlets.
        /// </summary>
        public InletsSub() => Initialize();

        /// <summary>
        /// Passing null for the IInlets argument also gives the single-can defaults.
        /// </summary>
        internal InletsSub(IEventAggregator eventAggregator = null, IInlets inlets = null) => Initialize(inlets);

        /// <summary>
        /// The aggregator is handed to the base before Initialize runs, so the subscription check
        /// in Initialize sees it.
        /// </summary>
        internal InletsSub(IEventAggregator eventAggregator = null, IConfigurationModel configuration = null) : base(eventAggregator) => Initialize(configuration);

        #endregion Constructors

        #region Initialize Methods

        private void Initialize(IConfigurationModel configuration = null)
        {
            if (configuration is null)
                CreateInletsWithDefaultValues();
            else
                CreateInletsWithInitialValues(configuration);
            // This must follow slot creation, because the dictionary stores the current Inlet1 to
            // Inlet4 references. It uses Add, so a second call on the same instance would throw on
            // the duplicate key.
            LoadDictionary();
            // Subscriptions happen only when an event aggregator is present; without one the flags
            // are computed just once, on the next line.
            if (!(EventAggregator is null)) SubscribeToInletPropertyChanged();
            UpdateIsAnyInletFlags();
        }

        private void Initialize(IInlets inlets)
        {
            if (inlets is null)
                CreateInletsWithDefaultValues();
            else
                SetInitialValuesFromIInlets(inlets);
            LoadDictionary();
            if (!(EventAggregator is null)) SubscribeToInletPropertyChanged();
            // Every flag is recomputed from the copied items here, so the flag values copied in
            // SetInitialValuesFromIInlets are replaced.
            UpdateIsAnyInletFlags();
        }

        private void LoadDictionary()
        {
            _InletsByPosition.Add(InletPositionTypes.One, Inlet1);
            _InletsByPosition.Add(InletPositionTypes.Two, Inlet2);
            _InletsByPosition.Add(InletPositionTypes.Three, Inlet3);
            _InletsByPosition.Add(InletPositionTypes.Four, Inlet4);
        }

        /// <summary>
        /// Each slot gets a new InletItemSub built from the source item, not the source instance
        /// itself.
        /// </summary>
        private void SetInitialValuesFromIInlets(IInlets copyFrom)
        {
            Inlet1 = new InletItemSub(copyFrom.Inlet1);
            Inlet2 = new InletItemSub(copyFrom.Inlet2);
            Inlet3 = new InletItemSub(copyFrom.Inlet3);
            Inlet4 = new InletItemSub(copyFrom.Inlet4);
            IsAnyInletA7410 = copyFrom.IsAnyInletA7410;
            IsAnyInletA7650 = copyFrom.IsAnyInletA7650;
            IsAnyInletATower = copyFrom.IsAnyInletATowerOr7032;
            IsAnyInletATowerOr7032 = copyFrom.IsAnyInletATowerOr7032;
            IsAnyInletA7032D = copyFrom.IsAnyInletA7032D;
        }

        #endregion Initialize Methods

        #region Event Handlers

        private void Inlet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Type changes can alter the flags, so other property changes are ignored.
            if (e.PropertyName == nameof(InletItemSub.Type))
                UpdateIsAnyInletFlags();
        }

        private void SubscribeToInletPropertyChanged()
        {
            foreach (var item in _InletsByPosition.Values)
            {
                item.PropertyChanged += Inlet_PropertyChanged;
            }
        }

        /// <summary>
        /// This walks the dictionary, so it must run before _InletsByPosition is cleared in
        /// Dispose; otherwise nothing would be unsubscribed.
        /// </summary>
        private void UnsubscribeFromInletPropertyChanged()
        {
            foreach (var item in _InletsByPosition.Values)
            {
                item.PropertyChanged -= Inlet_PropertyChanged;
            }
        }

        #endregion Event Handlers

        #region UpdateIsAnyInlet Methods
        private void UpdateIsAnyInletFlags()
        {
            IsAnyInletA7650 = _InletsByPosition.Values.GetIsAnyInletA7650();
            IsAnyInletA7032 = _InletsByPosition.Values.GetIsAnyInletA7032();
            IsAnyInletATower = _InletsByPosition.Values.GetIsAnyInletATower();
            IsAnyInletATowerOr7032 = _InletsByPosition.Values.GetIsAnyInletATowerOr7032();
            IsAnyInletA7410 = _InletsByPosition.Values.GetIsAnyInletA7410();
            IsAnyInletA7032D = _InletsByPosition.Values.GetIsAnyInletA7032D();
        }

        #endregion UpdateIsAnyInlet Methods



        #region Cleanup

        private bool _IsAnyInletA7410;
        private bool _IsAnyInletA7650;
        private bool _IsAnyInletA7032;
        private bool _IsAnyInletATower;
        private bool _IsAnyInletATowerOr7032;
        private bool _IsAnyInletA7032D;
        /// <summary>
        /// Filled once by LoadDictionary, this dictionary is the source for the indexer, the
        /// subscription loops and the flag computation.
        /// </summary>
        private Dictionary<InletPositionTypes, InletItemSub> _InletsByPosition = new Dictionary<InletPositionTypes, InletItemSub>();

        /// <summary>
        /// The finalizer path skips the managed cleanup and only clears the event aggregator.
        /// </summary>
        ~InletsSub() => Dispose(false);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _Disposed;

        /// <summary>
        /// Because of the _Disposed guard, every call after the first does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                UnsubscribeFromInletPropertyChanged();
                _InletsByPosition.Clear();
                Inlet1.Dispose();
                Inlet2.Dispose();
                Inlet3.Dispose();
                Inlet4.Dispose();
            }
            SetEventAggregator(null);
            _Disposed = true;
        }
        #endregion Cleanup
    }
}

/*
 * Combines the hidden state of several child hide monitors into one IsHidden flag. Each child's
 * IsHiddenChanged event is routed to a handler that recomputes the flag from all children under
 * the chosen aggregate behavior. The flag raises its own IsHiddenChanged only when it flips, so an
 * aggregate can itself serve as a child of another aggregate. SetEventAggregator passes the
 * aggregator down to the children, and Dispose detaches from and disposes every non-null child.
 */
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.HideBehavior
{
    internal sealed class AggregateHideBehaviorMonitor : BindableBase, IAggregateHideBehaviorMonitor
    {
        /// <summary>
        /// Chooses between any-child and all-child hiding in UpdateIsHidden; any other value leaves
        /// the monitor shown.
        /// </summary>
        private AggregateHideBehavior _AggregateHideBehavior;
        private bool _IsHidden;
        private bool _Disposed;
        /// <summary>
        /// Owned children: an explicit Dispose disposes them and empties the list.
        /// </summary>
        private readonly List<IHideBehaviorMonitor> _HideBehaviorMonitors = new List<IHideBehaviorMonitor>();
        /// <summary>
        /// Only the child change handler takes this lock, so recomputations triggered by children
        /// run one at a time.
        /// </summary>
        private readonly object _Lock = new object();


        internal AggregateHideBehaviorMonitor(string name)
        {
            Name = name;
        }

        internal AggregateHideBehaviorMonitor(string name, AggregateHideBehavior aggregateHideBehavior) :
            this(name)
        {
            _AggregateHideBehavior = aggregateHideBehavior;
        }

        internal AggregateHideBehaviorMonitor(string name, AggregateHideBehavior aggregateHideBehavior, IEnumerable<IHideBehaviorMonitor> hideBehaviorMonitors) :
            this(name, aggregateHideBehavior)
        {
            _HideBehaviorMonitors.AddRange(hideBehaviorMonitors);
            // Subscribes without recomputing, so IsHidden stays false until a child changes or
            // AddHideBehaviorMonitor, SetAggregateHideBehavior or SetEventAggregator runs.
            SubscribeToIsHiddenChanged();
        }

        internal AggregateHideBehaviorMonitor(IEventAggregator eventAggregator, string name, AggregateHideBehavior aggregateHideBehavior, IEnumerable<IHideBehaviorMonitor> hideBehaviorMonitors) :
            this(name, aggregateHideBehavior, hideBehaviorMonitors)
        {
            SetEventAggregator(eventAggregator);
        }

        #region - Events / Event Handlers -

        public event EventHandler<bool> IsHiddenChanged;

        #endregion

        #region - Properties -

        public bool IsHidden
        {
            get => _IsHidden;
            private set
            {
                // SetProperty returns true only when the value differs, so IsHiddenChanged fires
                // on a real flip: under the any-child rule, two children hiding one after the
                // other raise it once.
                if (SetProperty(ref _IsHidden, value)) RaiseIsHiddenChanged(value);
            }
        }

        public string Name { get; private set; }

        #endregion

        #region - Methods -

        #region - Public -

        public void AddHideBehaviorMonitor(IHideBehaviorMonitor hideBehaviorMonitor)
        {
            _HideBehaviorMonitors.Add(hideBehaviorMonitor);
            SubscribeToIsHiddenChanged(hideBehaviorMonitor);
            // Recomputes at once, so adding an already hidden child under the any-child rule hides
            // the aggregate immediately.
            UpdateIsHidden();
        }

        public void SetAggregateHideBehavior(AggregateHideBehavior value)
        {
            _AggregateHideBehavior = value;
            UpdateIsHidden();
        }

        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            // Each child gets the same aggregator; a HideBehaviorMonitor child builds its event
            // subscriber here, so a child made without an aggregator starts tracking values only
            // after this call.
            _HideBehaviorMonitors.ForEach(q => 
            {
                if (q == null) return;
                q.SetEventAggregator(eventAggregator);
            });
            UpdateIsHidden();
        }

        #endregion

        #region - Private -

        /// <summary>
        /// Every child's IsHiddenChanged lands here; the sender and new value are ignored and the
        /// flag is rebuilt from all children.
        /// </summary>
        private void HideBehaviorMonitor_IsHiddenChanged(object sender, bool e)
        {
            lock (_Lock)
            {
                UpdateIsHidden();
            }
        }

        private void RaiseIsHiddenChanged(bool value)
        {
            this.IsHiddenChanged?.Invoke(this, value);
        }

        private void SubscribeToIsHiddenChanged()
        {
            _HideBehaviorMonitors.ForEach(q => SubscribeToIsHiddenChanged(q));
        }

        private void SubscribeToIsHiddenChanged(IHideBehaviorMonitor hideBehaviorMonitor)
        {
            // Detaching first keeps one handler per child even when the same child is subscribed
            // twice, which would otherwise recompute twice per change.
            UnsubscribeFromIsHiddenChanged(hideBehaviorMonitor);
            if (hideBehaviorMonitor != null)
                hideBehaviorMonitor.IsHiddenChanged += HideBehaviorMonitor_IsHiddenChanged;
        }

        private void UnsubscribeFromIsHiddenChanged()
        {
            _HideBehaviorMonitors.ForEach(q => UnsubscribeFromIsHiddenChanged(q));
        }

        private void UnsubscribeFromIsHiddenChanged(IHideBehaviorMonitor hideBehaviorMonitor)
        {
            if (hideBehaviorMonitor != null)
                hideBehaviorMonitor.IsHiddenChanged -= HideBehaviorMonitor_IsHiddenChanged;
        }

        /// <summary>
        /// Null children are skipped when setting the aggregator but not here, so a null entry
        /// throws. With no children, IfAnyTrueHide gives false and IfAllTrueHide gives true, because
        /// All over an empty list is true.
        /// </summary>
        private void UpdateIsHidden()
        {
            switch (_AggregateHideBehavior)
            {
                case AggregateHideBehavior.IfAnyTrueHide:
                    IsHidden = _HideBehaviorMonitors.Any(q => q.IsHidden);
                    break;

                case AggregateHideBehavior.IfAllTrueHide:
                    IsHidden = _HideBehaviorMonitors.All(q => q.IsHidden);
                    break;

                default:
                    IsHidden = false;
                    break;
            }
        }

        #endregion

        #endregion

        #region - IDisposable Members -

        ~AggregateHideBehaviorMonitor()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called with false from the finalizer, where only the flag is set; children are touched
        /// only on an explicit Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                // Handlers are removed first, so this aggregate no longer reacts to the children
                // it is about to dispose.
                UnsubscribeFromIsHiddenChanged();
                _HideBehaviorMonitors.ForEach(q =>
                {
                    if (q == null) return;
                    q.Dispose();
                });
                _HideBehaviorMonitors.Clear();
            }

            _Disposed = true;
        }
        #endregion
    }
}

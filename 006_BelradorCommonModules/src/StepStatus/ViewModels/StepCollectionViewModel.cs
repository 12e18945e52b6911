/*
 * Keeps the items of one step column in step with StepItemsAddedEvent. Each event that passes the
 * process filter and names this column's index replaces the whole collection with deep clones of
 * the published items. Column 0 starts with an "Idle" placeholder until the first such event
 * arrives.
 */
using System;
using System.Diagnostics;
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using Belrador.MVVM.Collections;
using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.ViewModels
{
    public class StepCollectionViewModel : ProcessFilteredViewModelBase<StepItemsAddedEvent, StepItemsAddedEventArgs>, IDisposable
    {

        public StepCollectionViewModel() : base(null)
        {
            Initialize();
        }

        public StepCollectionViewModel(
            IEventAggregator eventAggregator,
            string processName,
            bool useProcessName,
            string processGroup = null,
            bool useProcessGroup = false,
            int columnIndex = 0)
            : base(eventAggregator, processName: processName, useProcessName: useProcessName, processGroup: processGroup, useProcessGroup: useProcessGroup)
        {
            // At design time the constructor stops here, so the column index stays 0 and neither
            // the placeholder nor the subscription is set up.
            if (IsDesignTime)
                return;
            _ColumnIndex = columnIndex;
            Initialize();
        }

        internal StepCollectionViewModel(IEventAggregator eventAggregator, int columnIndex = 0)
            : base(eventAggregator)
        {
            _ColumnIndex = columnIndex;
            Initialize();
        }

        private readonly int _ColumnIndex;

        private bool _Disposed;

        public SyncBindingObservableCollection<StepItem> Collection { get; } = new SyncBindingObservableCollection<StepItem>();

        /// <summary>
        /// A failure while copying, such as a null Value, is only written to debug output and can
        /// leave the collection cleared or half filled.
        /// </summary>
        protected override void OnChangeCallBack(StepItemsAddedEventArgs e)
        {
            if (!this.GetDoesFilterMatch(e.Filter, e.ProcessGroup))
                return;
            if (e.ColumnIndex != _ColumnIndex)
                return;

            try
            {
                Collection.Clear();
                // The items are cloned, so later SetStatus or colour changes on the published
                // objects do not reach this list.
                foreach (var item in e.Value)
                    Collection.Add(item.DeepClone());
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        private void Initialize()
        {
            // Only the first column gets the placeholder, whose Id and UniqueID are both "0".
            if (_ColumnIndex == 0)
                Collection.Add(new StepItem(0, "Idle"));
            SubscribeToEventAggregator();
        }

        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    //Free managed resources.
                    Collection?.Clear();
                }

                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}

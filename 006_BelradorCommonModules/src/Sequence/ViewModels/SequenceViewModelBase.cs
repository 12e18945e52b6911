/*
 * A generic base view model for an editable list of status-tracked sequence items, with commands
 * to append, insert, delete, cut, copy, paste and fill-and-increment, and commands to move the
 * selected items between statuses. The constructor builds every command. It subscribes to
 * SelectedItems and CachedItems so that changes to either collection refresh the related
 * can-execute states; Dispose removes those handlers. CachedItems works as a clipboard shared by
 * cut, copy, paste and fill, and a flag records whether its contents were cut. Paste and fill each
 * take one of two paths, chosen by a protected toggle. While a run is in progress, items with
 * Running status are kept out of most edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.Sequence.Models;
using Belrador.MVVM.Collections;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.ViewModels.Base;
using Belrador.MVVM.Commands;
using Prism.Mvvm;

namespace Belrador.Common.Modules.Sequence.ViewModels
{
    /// <summary>
    /// TItem needs a parameterless constructor because PasteNew appends rows with new TItem() when
    /// a paste runs past the end of the collection.
    /// </summary>
    public abstract class SequenceViewModelBase<TModel, TCollection, TItem>
        : CollectionViewModelBase<TModel, TCollection, TItem>,
          ISequenceViewModel<TItem>,
          ISequenceViewModelCommands,
          IDisposable
        where TModel : CollectionModelBase<TCollection, TItem>, new()
        where TCollection : CollectionBase<TItem>, new()
        where TItem : SequenceItemBase, new()
    {
        /// <summary>
        /// Backing field for IsRunInProgress; an item counts as running only while this is true and
        /// its status is Running.
        /// </summary>
        private bool _IsRunInProgress;
        /// <summary>
        /// False by default, so paste and fill use the legacy PasteItem/IncrementItem path until a
        /// subclass calls EnableNewPasteAndIncrement.
        /// </summary>
        private bool _UseNewPasteAndIncrement;
        private bool _Disposed;
        /// <summary>
        /// Set only when a cut actually cached at least one item. PasteNew clears the cache
        /// afterwards only when this is set, so copied items can be pasted repeatedly but cut ones
        /// only once. FillAndIncrementNew refuses to run while it is set.
        /// </summary>
        private bool _CachedItemsAreCut;

        #region Constructors

        public SequenceViewModelBase()
        {
            // In design mode the constructor stops here, leaving the collections and commands
            // null; SubscribeToEvents and UnsubscribeFromEvents check for null for this reason.
            if (IsDesignTime) return;
            SelectedItems = new System.Collections.ObjectModel.ObservableCollection<TItem>();
            CachedItems = new System.Collections.ObjectModel.ObservableCollection<TItem>();

            NewCommand = new BelradorCommand(NewExecute, NewCanExecute);
            CutCommand = new BelradorCommand(CutExecute, CutCanExecute);
            CopyCommand = new BelradorCommand(CopyExecute, CopyCanExecute);
            PasteCommand = new BelradorCommand(PasteExecute, PasteCanExecute);
            AppendCommand = new BelradorCommand(AppendExecute, AppendCanExecute);
            InsertCommand = new BelradorCommand(InsertExecute, InsertCanExecute);
            DeleteCommand = new BelradorCommand(DeleteExecute, DeleteCanExecute);
            // Start and end edit have no can-execute delegate; they only toggle the clipboard
            // commands.
            StartEditCommand = new BelradorCommand(StartEditExecute);
            EndEditCommand = new BelradorCommand(EndEditExecute);
            AdvanceQueCommand = new BelradorCommand(AdvanceQueExecute, AdvanceQueCanExecute);
            AdvanceBlankCommand = new BelradorCommand(AdvanceBlankExecute, AdvanceBlankCanExecute);
            AdvanceRepeatCommand = new BelradorCommand(AdvanceRepeatExecute, AdvanceRepeatCanExecute);
            AdvanceSkippedCommand = new BelradorCommand(AdvanceSkippedExecute, AdvanceSkippedCanExecute);
            AdvanceCanceledCommand = new BelradorCommand(AdvanceCanceledExecute, AdvanceCanceledCanExecute);
            FillAndIncrementCommand = new BelradorCommand(FillAndIncrementExecute, FillAndIncrementCanExecute);

            // Must run after both collections are created, because the handlers attach to those
            // instances.
            SubscribeToEvents();
        }

        #endregion Constructors

        #region Properties

        public BelradorCommand AdvanceBlankCommand { get; private set; }

        public BelradorCommand AdvanceCanceledCommand { get; private set; }

        public BelradorCommand AdvanceQueCommand { get; private set; }

        public BelradorCommand AdvanceRepeatCommand { get; private set; }

        public BelradorCommand AdvanceSkippedCommand { get; private set; }

        public BelradorCommand AppendCommand { get; private set; }

        public BelradorCommand CopyCommand { get; private set; }

        public BelradorCommand CutCommand { get; private set; }

        public BelradorCommand DeleteCommand { get; private set; }

        public BelradorCommand FillAndIncrementCommand { get; private set; }

        public BelradorCommand InsertCommand { get; private set; }

        public BelradorCommand NewCommand { get; private set; }

        public BelradorCommand PasteCommand { get; private set; }

        public BelradorCommand StartEditCommand { get; private set; }

        public BelradorCommand EndEditCommand { get; private set; }

        public System.Collections.ObjectModel.ObservableCollection<TItem> SelectedItems { get; private set; }

        protected System.Collections.ObjectModel.ObservableCollection<TItem> CachedItems { get; private set; }

        /// <summary>
        /// Scans in collection order and returns the first Queue or Repeat item. If there is none,
        /// it returns a fresh blank item from BlankItemModel, which is not added to the collection.
        /// </summary>
        public virtual TItem GetFirstQueuedOrRepeatItem()
        {
            if (GetHasQueuedOrRepeatItems() == false) return BlankItemModel();

            var firstQueueOrRepeatItem = Model.Collection.FirstOrDefault(x => x.Status == SequenceStatus.Queue || x.Status == SequenceStatus.Repeat);
            if (firstQueueOrRepeatItem != null) return firstQueueOrRepeatItem;
            return BlankItemModel();
        }

        public bool IsSequenceEmpty()
        {
            // An empty collection counts as empty because All is true for no elements; a null
            // model or collection also yields true.
            return Model?.Collection?.All(q => q.IsEmpty()) ?? true;
        }

        public bool GetHasQueuedItems()
        {
            return Model?.Collection?.Any(q => q.Status == SequenceStatus.Queue) ?? false;
        }

        public bool GetHasQueuedOrRepeatItems()
        {
            return Model?.Collection?.Any(q => q.Status == SequenceStatus.Queue || q.Status == SequenceStatus.Repeat) ?? false;
        }

        public bool GetHasRepeatItems()
        {
            return Model?.Collection?.Any(q => q.Status == SequenceStatus.Repeat) ?? false;
        }

        public bool IsRunInProgress
        {
            get { return _IsRunInProgress; }
            set
            {
                // SetProperty returns true only on an actual change, so the command updates and
                // the event fire once per transition. LoadCommand stays disabled for the length of
                // a run.
                if (SetProperty(ref _IsRunInProgress, value))
                {
                    NewCommand.RaiseCanExecuteChanged();
                    if (value) LoadCommand.Disable();
                    else LoadCommand.Enable();
                    RaiseRunInProgressChanged(value);
                }
            }
        }

        /// <summary>
        /// Explicit interface implementation that exposes the base class Collection as a plain
        /// sequence.
        /// </summary>
        IEnumerable<TItem> ISequenceViewModel<TItem>.Collection => Collection;

        public event EventHandler<bool> RunInProgressChanged;

        private void RaiseRunInProgressChanged(bool value)
        {
            RunInProgressChanged?.Invoke(this, value);
        }

        #endregion Properties

        #region Abstract Methods

        protected void EnableNewPasteAndIncrement()
        {
            _UseNewPasteAndIncrement = true;
        }

        protected void DisableNewPasteAndIncrement()
        {
            _UseNewPasteAndIncrement = false;
        }

        protected abstract TItem BlankItemModel();

        protected abstract void IncrementItem(TItem item, int count);

        protected abstract void NewExecute(object arg);

        protected abstract void PasteItem(TItem item);

        protected abstract void ResetItem(TItem item);

        #endregion Abstract Methods

        #region ISequenceViewModelCommands Methods

        /// <summary>
        /// The advance commands are always executable; each Execute method filters the selected
        /// items itself.
        /// </summary>
        public bool AdvanceBlankCanExecute(object arg) { return true; }

        public bool AdvanceCanceledCanExecute(object arg) { return true; }

        public bool AdvanceQueCanExecute(object arg) { return true; }

        public bool AdvanceRepeatCanExecute(object arg) { return true; }

        public bool AdvanceSkippedCanExecute(object arg) { return true; }

        public bool CopyCanExecute(object arg) { return true; }

        /// <summary>
        /// Cut is disabled when nothing is selected or when any selected item is running during a
        /// run; Delete and Insert use the same rule.
        /// </summary>
        public bool CutCanExecute(object arg)
        {
            if (!SelectedItems.Any()) return false;
            foreach (var item in SelectedItems)
            {
                if (IsItemRunning(item))
                    return false;
            }
            return true;
        }

        public bool DeleteCanExecute(object arg)
        {
            if (!SelectedItems.Any()) return false;
            foreach (var item in SelectedItems)
            {
                if (IsItemRunning(item))
                    return false;
            }
            return true;
        }

        #endregion ISequenceViewModelCommands Methods

        #region Private Methods

        private bool AppendCanExecute(object arg) { return true; }

        private bool InsertCanExecute(object arg)
        {
            if (!SelectedItems.Any()) return false;
            foreach (var item in SelectedItems)
            {
                if (IsItemRunning(item))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Hooks for the new paste and fill path; the base versions do nothing, so targets change
        /// only when a subclass overrides them.
        /// </summary>
        protected virtual void IncrementItemNew(TItem copyFrom, TItem copyTo, int count) { }
        protected virtual void PasteItemNew(TItem copyFrom, TItem copyTo) { }

        /// <summary>
        /// Paste is enabled whenever the cache holds anything. StartEdit and EndEdit can still
        /// force it off and on directly.
        /// </summary>
        public virtual bool PasteCanExecute(object arg)
        {
            return CachedItems.Any();
        }

        protected virtual bool FillAndIncrementCanExecute(object arg) { return CachedItems.Any(); }

        protected virtual bool NewCanExecute(object arg) { return !IsRunInProgress; }

        /// <summary>
        /// Running items are skipped. The others get their times and error cleared and return to
        /// Blank.
        /// </summary>
        private void AdvanceBlankExecute(object arg)
        {
            foreach (var item in SelectedItems)
            {
                if (IsItemRunning(item))
                    continue;

                ResetItemAndStatus(item, SequenceStatus.Blank);
            }
        }

        /// <summary>
        /// Canceled, Repeat and Skipped apply to every non-Blank selected item, including running
        /// ones, and keep that item's start time, end time and error.
        /// </summary>
        private void AdvanceCanceledExecute(object arg)
        {
            foreach (var item in SelectedItems)
            {
                if (item.Status != SequenceStatus.Blank)
                {
                    item.Status = SequenceStatus.Canceled;
                    item.IsEnabled = true;
                }
            }
        }

        private void AdvanceQueExecute(object arg)
        {
            foreach (var item in SelectedItems)
            {
                if (IsItemRunning(item))
                    continue;

                ResetItemAndStatus(item, SequenceStatus.Queue);
            }
        }

        private void AdvanceRepeatExecute(object arg)
        {
            foreach (var item in SelectedItems)
            {
                if (item.Status != SequenceStatus.Blank)
                {
                    item.Status = SequenceStatus.Repeat;
                    item.IsEnabled = true;
                }
            }
        }

        private void AdvanceSkippedExecute(object arg)
        {
            foreach (var item in SelectedItems)
            {
                if (item.Status != SequenceStatus.Blank)
                {
                    item.Status = SequenceStatus.Skipped;
                    item.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// An item passed as the argument is appended as given; any other argument, including null,
        /// appends a blank item from BlankItemModel at the end.
        /// </summary>
        private void AppendExecute(object arg)
        {
            var item = arg as TItem;
            if (item != null)
            {
                Model.Collection.Add(item);
            }
            else
            {
                var blankItem = BlankItemModel();
                Model.Collection.Add(blankItem);
            }
        }

        /// <summary>
        /// Starts a fresh clipboard of the same item instances, not clones, and clears the cut flag
        /// so later pastes leave the cache in place.
        /// </summary>
        private void CopyExecute(object arg)
        {
            CachedItems.Clear();
            _CachedItemsAreCut = false;
            var selectedItemsToCopy = new System.Collections.Generic.List<TItem>(SelectedItems);
            foreach (var item in selectedItemsToCopy)
            {
                CachedItems.Add(item);
            }
        }

        /// <summary>
        /// Iterates over a snapshot of the selection because removing items from the model can
        /// change SelectedItems during the loop. Running items stay in place and are not cached.
        /// The previous cache is always discarded.
        /// </summary>
        private void CutExecute(object arg)
        {
            CachedItems.Clear();
            var selectedItemsToCut = new System.Collections.Generic.List<TItem>(SelectedItems);
            foreach (var item in selectedItemsToCut)
            {
                if (IsItemRunning(item)) continue;
                CachedItems.Add(item);
                Model.Collection.Remove(item);
            }

            if (CachedItems.Any()) _CachedItemsAreCut = true;
        }

        /// <summary>
        /// Only Blank or Queue items are deleted, matched by Guid. The inner loop breaks right
        /// after Remove because continuing to enumerate Model.Collection after changing it would
        /// fail.
        /// </summary>
        private void DeleteExecute(object arg)
        {
            var selectedItemsToDelete = new System.Collections.Generic.List<TItem>(SelectedItems);
            foreach (var selectedItem in selectedItemsToDelete)
            {
                foreach (var item in Model.Collection)
                {
                    if ((selectedItem.Status == SequenceStatus.Blank ||
                        selectedItem.Status == SequenceStatus.Queue) &&
                        selectedItem.Guid.ToString().Equals(item.Guid.ToString()))
                    {
                        Model.Collection.Remove(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns off the clipboard commands while an item is being edited; EndEditExecute turns
        /// them back on.
        /// </summary>
        private void StartEditExecute(object arg)
        {
            CutCommand.Disable();
            CopyCommand.Disable();
            PasteCommand.Disable();
            FillAndIncrementCommand.Disable();
        }

        private void EndEditExecute(object arg)
        {
            CutCommand.Enable();
            CopyCommand.Enable();
            PasteCommand.Enable();
            FillAndIncrementCommand.Enable();
        }

        /// <summary>
        /// Legacy fill walks the selection in selection order. It skips the item whose Guid matches
        /// the first cached item and every non-Blank item, and the count advances only for filled
        /// items. For example, with selection [cached A, blank B, queued C, blank D], B gets 0 and
        /// D gets 1. CachedItems[0] relies on the can-execute check that the cache is not empty.
        /// </summary>
        private void FillAndIncrement()
        {
            var count = 0;
            foreach (var selectedItem in SelectedItems)
            {
                if (CachedItems[0].Guid != selectedItem.Guid)
                {
                    if (selectedItem.Status == SequenceStatus.Blank)
                    {
                        IncrementItem(selectedItem, count);
                        count++;
                    }
                }
            }

            // The cache is emptied after a legacy fill whether or not any item was filled.
            CachedItems.Clear();
        }

        private void FillAndIncrementExecute(object arg)
        {
            if (_UseNewPasteAndIncrement) FillAndIncrementNew();
            else FillAndIncrement();
        }

        /// <summary>
        /// New fill seeds every target from the last cached item in collection order. Targets are
        /// sorted by collection index and receive increments 0, 1, 2 and so on.
        /// </summary>
        private void FillAndIncrementNew()
        {
            if (!CachedItems.Any()) return;                             // return if we dont have a source anyways.
            if (_CachedItemsAreCut) return;                             // return if the previous paste removed these items.
            if (!SelectedItems.Any()) return;                           // return if no selected target items.
            var targetItems = ScrubSelectedItems();
            if (targetItems == null || !targetItems.Any()) return;      // return if we cant just empty or queueable target items.
            var sourceItems = IndexCachedItems();
            // sourceItems is sorted by collection index, so Last is the lowest cached row on
            // screen. A cached item no longer in Collection gets index -1 and sorts first.
            var lastSourceItem = sourceItems.Last();
            var targetItemCount = targetItems.Count();
            var indexedItems = IndexAndOrderItems(targetItems);         // It's possible items were selected in a random order

            for (var i = 0; i < targetItemCount; i++)
                IncrementItemNew(lastSourceItem, indexedItems[i], i);

            CachedItems.Clear();
            _CachedItemsAreCut = false;
        }

        /// <summary>
        /// Inserts one blank item at the index of the first selected item, pushing that item down.
        /// Nothing happens if that item is running, Completed, or not found by Guid.
        /// </summary>
        private void InsertExecute(object arg)
        {
            if (!SelectedItems.Any()) return;
            if (IsItemRunning(SelectedItems[0])) return;

            if (SelectedItems[0].Status == SequenceStatus.Completed)
                return;

            int index = Model.Collection.ToList().FindIndex(x => x.Guid == SelectedItems[0].Guid);
            if (index == -1) return;

            var itemToInsert = BlankItemModel();

            Model.Collection.Insert(index, itemToInsert);
        }

        /// <summary>
        /// Legacy paste calls PasteItem on each Blank selected item. PasteItem receives only the
        /// target, so the subclass reads CachedItems itself. The cache is always cleared
        /// afterwards.
        /// </summary>
        private void Paste()
        {
            foreach (var selectedItem in SelectedItems)
            {
                if (selectedItem.Status == SequenceStatus.Blank)
                {
                    PasteItem(selectedItem);
                }
            }

            CachedItems.Clear();
            _CachedItemsAreCut = false;
        }

        private void PasteExecute(object arg)
        {
            if (_UseNewPasteAndIncrement) PasteNew();
            else Paste();
        }

        /// <summary>
        /// Except compares items with their default equality, then keeps only Blank or Queue
        /// targets. The result is in selection order, not collection order.
        /// </summary>
        private System.Collections.Generic.List<TItem> ScrubSelectedItems()
        {
            if (!SelectedItems.Any()) return new System.Collections.Generic.List<TItem>();      // return if no selected target items.

            // Remove all items in the cache from selected items, since it doesnt make sense to paste into ourselves.
            // Remove all items that arent blank or queued for the next run.

            return SelectedItems.Except(CachedItems)?.Where(q => q.Status == SequenceStatus.Blank || q.Status == SequenceStatus.Queue)?.ToList();
        }

        private System.Collections.Generic.List<TItem> IndexCachedItems()
        {
            return IndexAndOrderItems(CachedItems);
        }

        private System.Collections.Generic.List<TItem> IndexAndOrderItems(IEnumerable<TItem> itemsToIndex)
        {
            if (itemsToIndex == null || !itemsToIndex.Any()) return new System.Collections.Generic.List<TItem>();      // return if no indexable items.
            return itemsToIndex.Select(q => new { index = Collection.IndexOf(q), item = q }).OrderBy(q => q.index).Select(q => q.item).ToList();       // we need to get the index for each selected item, then order them by their indexes. This will give us an array of items we can use to increment them properly.
        }

        /// <summary>
        /// Picks a pairing mode from the source and target counts. With 1 source and 4 targets, the
        /// one source goes into every target. With 3 sources and 5 targets, or 4 sources and 2
        /// targets, the first min(count) items are paired. Equal counts pair item for item. With
        /// several sources and one target, consecutive rows from the target downward are filled.
        /// </summary>
        private void PasteNew()
        {
            if (!CachedItems.Any()) return;                      // return if there is no source item.
            if (!SelectedItems.Any()) return;                    // return if no selected target items.
            var targetItems = ScrubSelectedItems();
            if (targetItems == null || !targetItems.Any()) return;       // return if we cant just empty or queueable target items.

            var sourceItems = IndexCachedItems();
            var targetItemCount = targetItems.Count();
            var sourceItemCount = CachedItems.Count();
            var itemCount = targetItemCount;
            bool pasteUntilEnd = false;
            bool pasteFromStart = false;
     
            if (targetItemCount > sourceItemCount)
            {
                if (sourceItemCount == 1)
                    pasteFromStart = true;
                else
                    itemCount = sourceItemCount;
                
            }
            else if(sourceItemCount > targetItemCount)
            {
                if (targetItemCount > 1)
                    itemCount = targetItemCount;
                else
                    pasteUntilEnd = true;
      
            }

            // Example for a 10-row collection with the target at index 8 and 4 sources: rows 8 and
            // 9 are pasted, the index reaches 10 and passes the last index of 9, then two new
            // TItem rows are appended at 10 and 11 and filled. Rows after the target are written
            // whatever their status or selection.
            if(pasteUntilEnd)
            {
                int difference = 0; 
                bool exceededCollection = false;
                var firstTargetItem = targetItems.FirstOrDefault();
                var lastCollectionItem = Collection.Last();
                int lastCollectionIndex = Collection.IndexOf(lastCollectionItem);
                int currentCollectionIndex = Collection.IndexOf(firstTargetItem);
                foreach (var sourceItem in sourceItems)
                {
                    if(exceededCollection)
                    {
                        Collection.Add(new TItem());
                        lastCollectionIndex++;
                    }
                    var currentCollectionItem = Collection[currentCollectionIndex];
                    PasteItemNew(sourceItem, currentCollectionItem);

                    currentCollectionIndex++;
                    if (currentCollectionIndex > lastCollectionIndex)
                        exceededCollection = true;
                   

                }
            }
            else if  (pasteFromStart)
            {
                // One source, many targets: the same source is pasted into every target, in
                // collection order.
                var firstSourceItem = sourceItems.FirstOrDefault();
                var indexedItems = IndexAndOrderItems(targetItems);       
                foreach (var targetItem in indexedItems)
                {
                    PasteItemNew(firstSourceItem, targetItem);                        
                
                }
            }
            else
            { 
            
                // Sources and targets are both in collection order, so the i-th cached row goes
                // into the i-th target row.
                var sourceItemsForCount = sourceItems.Take(itemCount).ToList();
                var targetItemForCount = IndexAndOrderItems(targetItems).Take(itemCount).ToList();

                for (var i = 0; i < itemCount; i++)
                {
                    PasteItemNew(sourceItemsForCount[i], targetItemForCount[i]);
                }
            }

            // Only a cut cache is cleared, which makes a cut paste once while a copy can be pasted
            // again.
            if (_CachedItemsAreCut)
            {
                CachedItems.Clear();
                _CachedItemsAreCut = false;
            }
        }

        /// <summary>
        /// A Running status left over while no run is in progress does not block edits.
        /// </summary>
        private bool IsItemRunning(TItem item)
        {
            return IsRunInProgress && item.Status == SequenceStatus.Running;
        }

        /// <summary>
        /// The base fields are cleared first, then ResetItem runs last so that subclass resets can
        /// override them.
        /// </summary>
        private void ResetItemAndStatus(TItem item, SequenceStatus status)
        {
            item.StartTime = null;
            item.EndTime = null;
            item.Error = string.Empty;
            item.Status = status;
            item.IsEnabled = true;

            ResetItem(item);
        }

        /// <summary>
        /// Widens the byte to int and defers to the int overload.
        /// </summary>
        protected string DetermineNextPosition(int count, byte initialPosition, int lastValidPosition)
        {
            return DetermineNextPosition(count, (int)initialPosition, lastValidPosition);
        }

        /// <summary>
        /// A position that does not parse as an integer yields an empty string instead of a
        /// position.
        /// </summary>
        protected string DetermineNextPosition(int count, string initialPosition, int lastValidPosition)
        {
            if (int.TryParse(initialPosition, out int initial_position))
                return DetermineNextPosition(count, initial_position, lastValidPosition);

            return string.Empty;
        }

        /// <summary>
        /// Wraps the result into 1..lastValidPosition. For example, initial 3, count 0 and last 8
        /// give (3 % 8) + 1 = 4; initial 7, count 2 and last 8 give (9 % 8) + 1 = 2. A
        /// lastValidPosition of 0 throws DivideByZeroException.
        /// </summary>
        protected string DetermineNextPosition(int count, int initialPosition, int lastValidPosition)
        {
            return (((initialPosition + count) % lastValidPosition) + 1).ToString();
        }

        /// <summary>
        /// Same wrap as the string form; Convert.ToByte throws OverflowException when the result
        /// exceeds 255, which can happen when lastValidPosition is above 255.
        /// </summary>
        protected byte DetermineNextPositionAsByte(int count, int initialPosition, int lastValidPosition)
        {
            int value = ((initialPosition + count) % lastValidPosition) + 1;
            return System.Convert.ToByte(value);
        }

        protected byte DetermineNextPositionAsByte(int count, byte initialPosition, int lastValidPosition)
        {
            int value = ((initialPosition + count) % lastValidPosition) + 1;
            return System.Convert.ToByte(value);
        }

        #endregion Private Methods

        #region IDisposable Methods

        /// <summary>
        /// Any change to the clipboard re-evaluates paste and fill, whose can-execute depends on
        /// whether the cache is empty.
        /// </summary>
        private void CachedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            FillAndIncrementCommand.RaiseCanExecuteChanged();
            PasteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Any change to the selection re-evaluates insert, delete and cut, which check the
        /// selection and running state.
        /// </summary>
        private void SelectedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            InsertCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            CutCommand.RaiseCanExecuteChanged();
        }

        private void SubscribeToEvents()
        {
            if (SelectedItems != null)
                SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;

            if (CachedItems != null)
                CachedItems.CollectionChanged += CachedItems_CollectionChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (SelectedItems != null)
                SelectedItems.CollectionChanged -= SelectedItems_CollectionChanged;

            if (CachedItems != null)
                CachedItems.CollectionChanged -= CachedItems_CollectionChanged;
        }

        /// <summary>
        /// The flag keeps repeated Dispose calls from unsubscribing twice; the base Dispose is
        /// still called each time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion IDisposable Methods
    }
}

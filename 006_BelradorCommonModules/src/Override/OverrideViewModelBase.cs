/*
 * Base view model for a table of override items. It holds a map of expected items, adopts a loaded
 * or freshly built OverrideCollection as its model, and shows the items in up to three filtered
 * column views. Setting Model first reconciles the incoming collection with the map. It then moves
 * the property-changed subscription from the old items to the new ones and refills one shared
 * observable collection in Index order. Lookups by device name, board number and FTDI channel
 * search top-level items before their children, and fall back to OverrideItem.BlankOverrideItem
 * when nothing matches. Edits to an item's override flag or Comport mark the model as needing a
 * save.
 */
using Belrador.Ftdi;
using Prism.Mvvm;

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using System.Xml.Serialization;

using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;


namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// Members used here but not declared here, such as IsFileLoaded, RequireSave, FileSavedAt,
    /// DefaultFolder and SaveDefaultExecute, come from the base class hierarchy.
    /// </summary>
    public abstract class OverrideViewModelBase : IOViewModelBase<OverrideCollection>
    {
        /// <summary>
        /// Reference set of items. Its Values decide which items a model keeps or gains, and its
        /// OverrideLayout decides how many columns are visible.
        /// </summary>
        private readonly OverrideMapBase _Map;

        /// <summary>
        /// All three view sources wrap the same _Collection and differ only in their LayoutLocation
        /// filter.
        /// </summary>
        private CollectionViewSource _Column1CollectionViewSource;

        private CollectionViewSource _Column2CollectionViewSource;

        private CollectionViewSource _Column3CollectionViewSource;

        /// <summary>
        /// Written only through the Model setter, so the subscription and reload logic always runs
        /// on change.
        /// </summary>
        private OverrideCollection _Model;

        public OverrideViewModelBase(OverrideMapBase map)
        {
            // Opens the Windows Device Manager console. If starting it fails, the message only
            // goes to debug output and is not rethrown.
            DeviceManagerCommand = new BelradorCommand((object obj) =>
             {
                 try
                 {
                     System.Diagnostics.Process.Start("devmgmt.msc");
                 }
                 catch (Exception e)
                 {
                     Debug.WriteLine(e.Message);
                 }
             });

            if (map == null || map.Any() == false)
            {
                throw new ArgumentException("map cannot be null or empty");
            }
            _Map = map;
            // The abstract overload runs during base construction, so a subclass override executes
            // before the subclass constructor body has run.
            SetFileExtensionAndFolderPath();
            // The views are created over _Collection, which stays empty until a Model is assigned.
            CreateCollectionViews();
        }

        /// <summary>
        /// The single list every column view reads. Replacing the model clears and refills this
        /// instance instead of swapping it, so the views keep a valid source.
        /// </summary>
        private readonly ObservableCollection<OverrideItem> _Collection = new ObservableCollection<OverrideItem>();

        /// <summary> 
        /// This is a hack way to pass directory and file extension params because this instance of the constructor is being hit 
        /// somewhere and then the correct directory and file extension is being set after the constructor is called. 
        /// </summary>
        public OverrideViewModelBase(OverrideMapBase map, string directory, string fileExtension)
        {
            DeviceManagerCommand = new BelradorCommand((object obj) =>
             {
                 try
                 {
                     System.Diagnostics.Process.Start("devmgmt.msc");
                 }
                 catch (Exception e)
                 {
                     Debug.WriteLine(e.Message);
                 }
             });

            if (map == null || map.Any() == false)
            {
                throw new ArgumentException("map cannot be null or empty");
            }
            _Map = map;
            // Uses the given directory and extension directly and skips the abstract overload.
            SetFileExtensionAndFolderPath(directory, fileExtension);
            CreateCollectionViews();
        }

        /// <summary> 
        /// Column1 collection view. 
        /// </summary>
        public ICollectionView Column1CollectionView => _Column1CollectionViewSource?.View;

        /// <summary> 
        /// Column2 collection view. 
        /// </summary>
        public ICollectionView Column2CollectionView => _Column2CollectionViewSource?.View;

        /// <summary> 
        /// Column3 collection view. 
        /// </summary>
        public ICollectionView Column3CollectionView => _Column3CollectionViewSource?.View;

        /// <summary> 
        /// Opens the device manager when it receives a request to do so. 
        /// </summary>
        public BelradorCommand DeviceManagerCommand { get; }

        /// <summary> 
        /// Returns the opposite value of whether Column2 is not visible. 
        /// </summary>
        public bool IsColumn2Visible => OverrideLayout != OverrideLayout.SingleColumn;

        /// <summary> 
        /// Returns the opposite value of whether Column3 is not visible. 
        /// </summary>
        public bool IsColumn3Visible => OverrideLayout == OverrideLayout.TripleColumn;

        /// <summary> 
        /// Override layout. 
        /// </summary>
        public OverrideLayout OverrideLayout => _Map.OverrideLayout;

        /// <summary> 
        /// Returns all instances of the override items in the model. 
        /// </summary>
        public IEnumerable<OverrideItem> GetAll() => Model?.OverrideItems?.AsEnumerable();

        protected override OverrideCollection Model
        {
            get => _Model;
            set
            {
                // Assigning null while the model is already null does nothing.
                if (value == null && _Model == null)
                {
                    return;
                }

                // Scrubbing changes the passed collection in place. Reassigning the same instance
                // skips the scrub but still unsubscribes, clears, resubscribes and reloads.
                if (value != null && value != _Model)
                {
                    ScrubCollection(value);
                }

                // Old items are unsubscribed before the swap, so edits to replaced items no longer
                // set RequireSave.
                if (_Model != null)
                {
                    UnsubscribeFromOverrideItemPropertyChanged(_Model.OverrideItems);
                    UnloadObservableCollection();
                }

                _Model = value;

                if (_Model != null)
                {
                    SubscribeToOverrideItemPropertyChanged(_Model.OverrideItems);
                    // The views have no sort of their own, so loading in Index order makes each
                    // column list its items by Index.
                    var ordered = _Model.OverrideItems.OrderBy(q => q.Index);
                    LoadObservableCollection(ordered);
                }
            }
        }

        /// <summary>
        /// Each indexer forwards to the matching Get method and shares its fallback to
        /// BlankOverrideItem.
        /// </summary>
        public OverrideItem this[string deviceName] => GetOverrideItem(deviceName);

        public OverrideItem this[byte boardNumber] => GetOverrideItem(boardNumber);

        public OverrideItem this[string deviceName, byte boardNumber] => GetOverrideItem(deviceName, boardNumber);

        public OverrideItem this[string parentName, FtdiChannel port] => GetChildItem(parentName, port);

        public OverrideItem this[string parentName, byte boardNumber, FtdiChannel port] => GetChildItem(parentName, boardNumber, port);

        /// <summary> 
        /// Returns the override item by board number. 
        /// </summary>
        public OverrideItem GetOverrideItem(byte boardNumber)
        {
            // A top-level item with this board number wins. Children are searched only when no
            // top-level item matches, through the first parent whose HasChild reports the board
            // number.
            if (_Collection.Any(q => q.BoardNumber == boardNumber))
            {
                return _Collection.FirstOrDefault(q => q.BoardNumber == boardNumber) ?? OverrideItem.BlankOverrideItem;
            }
            else
                if (_Collection.Any(q => q.HasChild(boardNumber)))
            {
                return _Collection.FirstOrDefault(q => q.HasChild(boardNumber))?.GetChild(boardNumber) ?? OverrideItem.BlankOverrideItem;
            }
            else
            {
                return OverrideItem.BlankOverrideItem;
            }
        }

        /// <summary> 
        /// Returns the child override items. 
        /// </summary>
        public OverrideItem GetChildItem(string parentName, FtdiChannel childPort)
        {
            // Only children of a top-level item with this device name are searched; the first such
            // parent with a child on the port is used.
            if (_Collection.Any(q => q.DeviceName == parentName && q.HasChild(childPort)))
            {
                return _Collection.FirstOrDefault(q => q.DeviceName == parentName && q.HasChild(childPort)).GetChild(childPort) ?? OverrideItem.BlankOverrideItem;
            }
            else
            {
                return OverrideItem.BlankOverrideItem;
            }
        }

        /// <summary> 
        /// Returns the override item by device name. 
        /// </summary>
        public OverrideItem GetOverrideItem(string deviceName)
        {
            // Same two-stage search as the board-number lookup, keyed by device name.
            if (_Collection.Any(q => q.DeviceName == deviceName))
            {
                return _Collection.FirstOrDefault(q => q.DeviceName == deviceName) ?? OverrideItem.BlankOverrideItem;
            }
            else
                if (_Collection.Any(q => q.HasChild(deviceName)))
            {
                return _Collection.FirstOrDefault(q => q.HasChild(deviceName))?.GetChild(deviceName) ?? OverrideItem.BlankOverrideItem;
            }
            else
            {
                return OverrideItem.BlankOverrideItem;
            }
        }

        /// <summary> 
        /// Returns the override item by device name and board number. 
        /// </summary>
        public OverrideItem GetOverrideItem(string deviceName, byte boardNumber)
        {
            // The name and the board number must match on the same item, first at top level and
            // then among children.
            if (_Collection.Any(q => q.DeviceName == deviceName && q.BoardNumber == boardNumber))
            {
                return _Collection.FirstOrDefault(q => q.DeviceName == deviceName && q.BoardNumber == boardNumber) ?? OverrideItem.BlankOverrideItem;
            }
            else
                if (_Collection.Any(q => q.HasChild(deviceName, boardNumber)))
            {
                return _Collection.FirstOrDefault(q => q.HasChild(deviceName, boardNumber))?.GetChild(deviceName, boardNumber) ?? OverrideItem.BlankOverrideItem;
            }
            else
            {
                return OverrideItem.BlankOverrideItem;
            }
        }

        /// <summary> 
        /// Returns the child override items. 
        /// </summary>
        public OverrideItem GetChildItem(string parentName, byte parentBoardNumber, FtdiChannel childPort)
        {
            // The parent must match both name and board number before its child on the given port
            // is returned.
            if (_Collection.Any(q => q.DeviceName == parentName && q.BoardNumber == parentBoardNumber && q.HasChild(childPort)))
            {
                return _Collection.FirstOrDefault(q => q.DeviceName == parentName && q.BoardNumber == parentBoardNumber && q.HasChild(childPort)).GetChild(childPort) ?? OverrideItem.BlankOverrideItem;
            }
            else
            {
                return OverrideItem.BlankOverrideItem;
            }
        }

        /// <summary> 
        /// Load the default file.
        /// </summary>
        protected void LoadDefaultFile()
        {
            try
            {
                // If the file is missing, or exists but LoadFromDefaultFilePath returns false, a
                // fresh model built from the map is saved and adopted.
                if (DoesDefaultFileExist())
                {
                    if (LoadFromDefaultFilePath() == false)
                    {
                        SaveNewDefaultFile();
                    }
                }
                else
                {
                    SaveNewDefaultFile();
                }
            }
            catch (Exception x)
            {
                // Exceptions go to the subclass hook and the trace output and are not rethrown.
                OnLoadDefaultFileException(x);
                Trace.WriteLine(x.Message);
            }
            finally
            {
                // Runs after success or failure alike. An unloaded file, a null model or a model
                // with no items each lead to a new default save.
                if (IsFileLoaded == false || Model == null || Model.OverrideItems.Any() == false)
                {
                    SaveNewDefaultFile();
                }
            }
        }

        /// <summary>
        /// This class applies no extra default values to the model.
        /// </summary>
        protected override void SetModelDefaultValues()
        {

        }

        private void SetFileExtensionAndFolderPath(string directory, string fileExtension)
        {
            // The extension serves as both the default extension and the default export format.
            DefaultExtension = fileExtension;
            DefaultSelectedExportFormat = fileExtension;
            DefaultFolder = directory;
        }

        private void AddMissingItems(OverrideCollection collection)
        {
            if (collection != null && collection.OverrideItems != null)
            {
                // Except compares by OverrideItem equality and also drops repeated map values, so
                // each missing value is added once. ToList materializes the result before the
                // collection is changed.
                var mapItemsNotInCollection = _Map.Values.Except(collection.OverrideItems);
                mapItemsNotInCollection.ToList().ForEach(q => collection.Add(q));
            }
        }

        private void CreateCollectionViews()
        {
            CreateColumn1CollectionViewSourceAndSetFilter();
            CreateColumn2CollectionViewSourceAndSetFilter();
            CreateColumn3CollectionViewSourceAndSetFilter();
        }

        private void CreateColumn1CollectionViewSourceAndSetFilter()
        {
            // Setting Source makes the CollectionViewSource create its View, which is why the
            // filter can be applied to that View right after.
            _Column1CollectionViewSource = new CollectionViewSource
            {
                Source = _Collection,
            };
            SetColumn1CollectionViewFilter();
        }

        private void CreateColumn2CollectionViewSourceAndSetFilter()
        {
            _Column2CollectionViewSource = new CollectionViewSource
            {
                Source = _Collection,
            };
            SetColumn2CollectionViewFilter();
        }

        private void CreateColumn3CollectionViewSourceAndSetFilter()
        {
            _Column3CollectionViewSource = new CollectionViewSource
            {
                Source = _Collection,
            };
            SetColumn3CollectionViewFilter();
        }

        private void LoadObservableCollection(IEnumerable<OverrideItem> overrideItems)
        {
            // Null or empty input leaves _Collection unchanged.
            if (overrideItems == null || overrideItems.Any() == false)
            {
                return;
            }

            foreach (var item in overrideItems)
            {
                _Collection.Add(item);
            }
        }

        private void OverrideItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two properties mark the model dirty, and FileSavedAt is cleared along
            // with it.
            if (e.PropertyName == "IsOverrideEnabled" || e.PropertyName == "Comport")
            {
                RequireSave = true;
                FileSavedAt = string.Empty;
            }
        }

        private void RemoveCustomItems(OverrideCollection collection)
        {
            if (collection != null && collection.OverrideItems != null)
            {
                // Items that are not in the map by OverrideItem equality are removed. ToList runs
                // the lazy Except before any removal, so the query is not enumerated while the
                // collection changes.
                var collectionItemsNotInMap = collection.OverrideItems.Except(_Map.Values);
                collectionItemsNotInMap.ToList().ForEach(q => collection.Remove(q));
            }
        }

        private void RemoveDuplicates(OverrideCollection collection)
        {
            if (collection != null && collection.OverrideItems != null)
            {
                // GroupBy reads the whole source when the loop starts, so removing and adding
                // inside the loop does not disturb the groups. For items A, A, B, the A group is
                // removed and one A is added back, giving B, A; the setter later reorders by
                // Index.
                var duplicates = collection.OverrideItems.GroupBy(q => q);
                foreach (var duplicate in duplicates)
                {
                    if (duplicate.Count() > 1)
                    {
                        var item = duplicate.FirstOrDefault();
                        if (item == null)
                        {
                            continue;
                        }

                        collection.Remove(duplicate);
                        collection.Add(item);
                    }
                }
            }
        }

        private void SaveNewDefaultFile()
        {
            // Assigning null first runs the setter's unsubscribe and clear for the old items.
            if (Model != null)
            {
                Model = null;
            }
            var defaultOverrideCollection = new OverrideCollection();
            // Passes every map value to the new collection; the setter then scrubs it like any
            // other incoming model.
            defaultOverrideCollection.Add(_Map.Values);

            Model = defaultOverrideCollection; // Setter will handle subscribing to the property changed events. 
            // Writes the freshly adopted default model through the save command.
            SaveDefaultExecute(null);
        }

        /// <summary> 
        /// Removes duplicates from and adds missing items from the map. 
        /// </summary>
        private void ScrubCollection(OverrideCollection collection)
        {
            // Works in place on the caller's collection, which the Model setter adopts right
            // after.
            RemoveDuplicates(collection);
            RemoveCustomItems(collection);
            AddMissingItems(collection);
        }

        private void SetColumn1CollectionViewFilter()
        {
            // An item appears in column 1 only if it implements IOverrideItemParameters with
            // LayoutLocation Column1. Items of another type or location are in none of these
            // views.
            Column1CollectionView.Filter = item => item is IOverrideItemParameters q && q.LayoutLocation == LayoutLocation.Column1;
        }

        private void SetColumn2CollectionViewFilter()
        {
            Column2CollectionView.Filter = item => item is IOverrideItemParameters q && q.LayoutLocation == LayoutLocation.Column2;
        }

        private void SetColumn3CollectionViewFilter()
        {
            Column3CollectionView.Filter = item => item is IOverrideItemParameters q && q.LayoutLocation == LayoutLocation.Column3;
        }

        private void SubscribeToOverrideItemPropertyChanged(IEnumerable<OverrideItem> overrideItems)
        {
            if (overrideItems == null)
            {
                return;
            }
            // ToList snapshots the current items, so only items present now get the handler; items
            // added to OverrideItems later are not subscribed here.
            overrideItems.ToList().ForEach(q => q.PropertyChanged += OverrideItem_PropertyChanged);
        }


        private void UnloadObservableCollection()
        {
            // Clearing the shared list resets all three column views at once.
            _Collection.Clear();
        }

        private void UnsubscribeFromOverrideItemPropertyChanged(IEnumerable<OverrideItem> overrideItems)
        {
            if (overrideItems == null)
            {
                return;
            }
            overrideItems.ToList().ForEach(q => q.PropertyChanged -= OverrideItem_PropertyChanged);
        }

        /// <summary>
        /// Called from LoadDefaultFile when loading or saving the default file throws.
        /// </summary>
        public abstract void OnLoadDefaultFileException(Exception ex);

        /// <summary>
        /// Called only by the single-argument constructor, during base construction, to set
        /// DefaultExtension, DefaultSelectedExportFormat and DefaultFolder.
        /// </summary>
        protected abstract void SetFileExtensionAndFolderPath();
    }
}

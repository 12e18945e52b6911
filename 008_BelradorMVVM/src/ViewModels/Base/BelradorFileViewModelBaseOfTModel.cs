using System;
using System.Diagnostics;

using System.ComponentModel;

using Belrador.MVVM.Commands;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.Utils.FileHandler;


namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// Base for a screen whose data record is loaded from and saved to a file. All file work is
    /// passed on to one private file handler, and this class keeps the record, the load/save
    /// commands and the refresh after loading.
    /// </summary>
    public abstract class BelradorFileViewModelBase<TModel> : ValidatableBindableBase, IFileViewModelBase, IFileHandler<TModel>, IFileHandlerCommands, IDisposable where TModel : class, new()
    {

        #region Fields

        private bool _RefreshPropertiesOnFileLoaded = false;

        private bool _Disposed = false;

        /// <summary>
        /// Created once per instance and used by the event accessors, properties and commands.
        /// Dispose unhooks it and then disposes it.
        /// </summary>
        private BelradorFileHandler<TModel> _FileHandler = new BelradorFileHandler<TModel>();

        // keep this private so that derived classes can not use it.
        // instead give them a protected pass-thru property
        // so that the get and set with constructors are controlled from this class.
        private TModel _Model = new TModel();

        #endregion Fields

        #region Constructors

        public BelradorFileViewModelBase() { Initialize(); }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Handlers attach directly to the file handler, so they are called with the record the
        /// handler raises. The handler this class adds in SubscribeToEvents is called along with
        /// any that callers add.
        /// </summary>
        public event FileLoadedHandler<TModel> FileLoaded
        {
            add
            {
                _FileHandler.FileLoaded += value;
            }

            remove
            {
                _FileHandler.FileLoaded -= value;
            }
        }

        public event FileLoadingHandler FileLoading
        {
            add
            {
                _FileHandler.FileLoading += value;
            }

            remove
            {
                _FileHandler.FileLoading -= value;
            }
        }

        public event FileSavedHandler FileSaved
        {
            add
            {
                _FileHandler.FileSaved += value;
            }

            remove
            {
                _FileHandler.FileSaved -= value;
            }
        }

        public event FileSavingHandler FileSaving
        {
            add
            {
                _FileHandler.FileSaving += value;
            }

            remove
            {
                _FileHandler.FileSaving -= value;
            }
        }

        #endregion Events

        #region Properties

        public string DefaultExtension
        {
            get { return _FileHandler.DefaultExtension; }
        }

        public string DefaultFolder
        {
            get { return _FileHandler.DefaultFolder; }
        }

        public string DefaultSelectedExportFormat
        {
            get { return _FileHandler.DefaultSelectedExportFormat; }
        }

        public string FileErrorMessage
        {
            get { return _FileHandler.FileErrorMessage; }
        }

        public string FileName
        {
            get { return _FileHandler.FileName; }
        }

        public string FileSavedAt
        {
            get { return _FileHandler.FileSavedAt; }
        }

        public bool IsFileLoaded
        {
            get { return _FileHandler.IsFileLoaded; }
        }

        public bool IsFileLoading
        {
            get { return _FileHandler.IsFileLoading; }
        }

        /// <summary>
        /// True only while RefreshProperties is raising change notifications, so a nested call made
        /// from a property-changed listener returns at once.
        /// </summary>
        public bool IsRefreshing { get; private set; } = false;

        /// <summary>
        /// Gets a command that loads from a specified file.
        /// </summary>
        /// <value>
        /// A command that when executed loads the <see cref="Model" /> through the file handler.
        /// </value>
        public BelradorCommand LoadCommand { get; private set; }

        /// <summary>
        /// Gets a command that loads the <see cref="Model" /> using the default file location.
        /// </summary>
        /// <value>
        /// A command that when executed loads the <see cref="Model" /> using the default file location.
        /// </value>
        public BelradorCommand LoadDefaultCommand { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance requires save.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance requires save; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Typically set in derived classes when a property is changed and the model needs to be saved.
        /// </remarks>
        public bool RequireSave
        {

            get { return _FileHandler.RequireSave; }
            // Only derived classes may flag unsaved changes. The flag is stored on the file
            // handler, so its change notices arrive through _FileHandler_PropertyChanged.
            protected set { _FileHandler.RequireSave = value; }

        }

        public string RequireSaveMessage
        {
            get { return _FileHandler.RequireSaveMessage; }
        }

        public BelradorCommand SaveCommand { get; private set; }

        public BelradorCommand SaveDefaultCommand { get; private set; }

        public string SelectedFileExt
        {
            get { return _FileHandler.SelectedFileExt; }
        }

        public string SelectedFileName
        {
            get { return _FileHandler.SelectedFileName; }
        }

        /// <summary>
        /// Gets the short file name.
        /// </summary>
        public string ShortFileName
        {
            get { return _FileHandler.ShortFileName; }
        }

        protected virtual string DefaultFilePath { get { return _FileHandler.DefaultFilePath; } }

        /// <summary>
        /// Read-only outside this class. Derived classes replace the record through SetModel, so
        /// every replacement passes through one overridable point.
        /// </summary>
        protected TModel Model { get { return _Model; } }

        #endregion Properties

        #region Public Methods

        public bool LoadFromPath(string path)
        {
            return _FileHandler.LoadFromPath(path);
        }
              
        public bool SaveToPath(string path)
        {
            // Saves the current Model, which is the one set by the most recent SetModel or load.
            return _FileHandler.SaveToPath(path, Model);
        }

        public bool SaveToSelectedFilePath()
        {
            return _FileHandler.SaveToSelectedFilePath(Model);
        }
          
        #endregion Public Methods

        #region Protected/Private Methods

        protected void AddExtensionAndExportFormat(string extension)
        {
            _FileHandler.AddExtensionAndExportFormat(extension);
        }

        protected bool CallLoadDialog()
        {
            return _FileHandler.CallLoadDialog();
        }

        /// <summary>
        /// disables the call to the refresh properties upon a file being successfully loaded.
        /// </summary>
        protected void DisableRefreshPropertiesOnFileLoaded()
        {
            _RefreshPropertiesOnFileLoaded = false;
        }

        protected bool DoesDefaultFileExist()
        {
            return _FileHandler.DoesDefaultFileExist();
        }

        /// <summary>
        /// enables the call to refresh the properties upon a file being successfully loaded.
        /// </summary>
        protected void EnableRefreshPropertiesOnFileLoaded()
        {
            _RefreshPropertiesOnFileLoaded = true;
        }

        protected void LoadDefaultExecute(object arg)
        {
            // Uses the overridable DefaultFilePath, so a derived class can redirect the default
            // location without changing the command.
            LoadFromPath(DefaultFilePath);
        }

        /// <summary>
        /// Raises PropertyChanged once for each public property of the record's runtime type. Bound
        /// views re-read the values without this class knowing the property names.
        /// </summary>
        protected void RefreshProperties()
        {

            // no data to refresh so get out
            if (Model == null) return;

            // avoid recursion
            if (IsRefreshing) return;

            IsRefreshing = true;

            // Any exception is only traced and not rethrown. The flag is then cleared after the
            // catch, so a failed refresh never leaves refreshing stuck on.
            try
            {
                // refresh the public properties
                foreach (var property in ReflectionHelper.GetPublicProperties(Model.GetType()))
                {
                    RaisePropertyChanged(property.Name);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("BelradorFileViewModelBase.RefreshProperties() Exception");
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }

            IsRefreshing = false;
        }

        protected void RemoveExtensionAndExportFormat(string extension)
        {
            _FileHandler.RemoveExtensionAndExportFormat(extension);
        }

        protected void ResetFileSavedAt()
        {
            _FileHandler.ResetFileSavedAt();
        }

        protected void SaveDefaultExecute(object arg)
        {
            // Saves regardless of RequireSave. The command's can-execute check only blocks saving
            // while validation errors exist.
            SaveToPath(DefaultFilePath);
        }

        protected void SetDefaultExtension(string defaultExtension)
        {
            _FileHandler.SetDefaultExtension(defaultExtension);
        }

        protected void SetDefaultExtensionAndExportFormat(string extension)
        {
            _FileHandler.SetDefaultExtensionAndExportFormat(extension);
        }

        protected void SetDefaultFolder(string defaultFolder)
        {
            _FileHandler.SetDefaultFolder(defaultFolder);
        }

        protected void SetDefaultSelectedExportFormat(string selectedExportFormat)
        {
            _FileHandler.SetDefaultSelectedExportFormat(selectedExportFormat);
        }

        /// <summary>
        /// Called with the loaded record on every successful load. Overrides should call this base
        /// version, or the Model property keeps the old record.
        /// </summary>
        protected virtual void SetModel(TModel model)
        {
            _Model = model;
        }

        protected void SetSelectedFileExt(string selectedFileExt)
        {
            _FileHandler.SetSelectedFileExt(selectedFileExt);
        }

        /// <summary>
        /// The null checks let this be called from a derived constructor or handler before the
        /// commands exist.
        /// </summary>
        protected void UpdateSaveCommandsCanExecute(object arg)
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            if (SaveDefaultCommand != null) SaveDefaultCommand.RaiseCanExecuteChanged();
        }

        #endregion Protected/Private Methods

        #region Private Methods

        /// <summary>
        /// Refresh-on-load is turned on first so the default is in place before any load can run.
        /// Both save commands share one can-execute check.
        /// </summary>
        private void Initialize()
        {
            // set defaults
            EnableRefreshPropertiesOnFileLoaded();

            // Commands
            LoadDefaultCommand = new BelradorCommand(LoadDefaultExecute, true);
            LoadCommand = new BelradorCommand(LoadExecute, true);
            SaveCommand = new BelradorCommand(SaveExecute, SaveCanExecute, true);
            SaveDefaultCommand = new BelradorCommand(SaveDefaultExecute, SaveCanExecute, true);


            // subscribe to events
            SubscribeToEvents();
        }

        /// <summary>
        /// Validation errors change whether saving is allowed, so both save commands are told to
        /// re-query their can-execute state.
        /// </summary>
        private void ViewModel_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            SaveCommand.RaiseCanExecuteChanged();
            SaveDefaultCommand.RaiseCanExecuteChanged();
        }

        private void LoadExecute(object arg)
        {

            _FileHandler.Load();
        }

        private bool SaveCanExecute(object arg)
        {
            // prevent saving of the file if there are errors on the viewmodel.
            if (HasErrors) return false;

            return true;
        }

        private void SaveExecute(object arg)
        {
            _FileHandler.Save(Model);
        }

        /// <summary>
        /// The record is replaced first so that the refresh raises notifications against the newly
        /// loaded data.
        /// </summary>
        private void ViewModel_FileLoaded(object sender, TModel dataModel)
        {
            SetModel(dataModel);

            // refresh properties by default
            if (_RefreshPropertiesOnFileLoaded) RefreshProperties();
        }

        private void SubscribeToEvents()
        {
            // if there is no file handler then get out.
            if (_FileHandler == null) return;

            // Re-raises the handler's property changes under the same names. This is how the
            // pass-through properties here notify the view.
            _FileHandler.PropertyChanged += _FileHandler_PropertyChanged;

            // Goes through this class's own event accessor, which attaches the handler to the file
            // handler.
            FileLoaded += ViewModel_FileLoaded;
            ErrorsChanged += ViewModel_ErrorsChanged;
        }

        private void _FileHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Must undo exactly what SubscribeToEvents attached, or the file handler keeps this
        /// instance reachable through its event lists.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            // if there is no file handler then get out.
            if (_FileHandler == null) return;

            _FileHandler.PropertyChanged -= _FileHandler_PropertyChanged;

            FileLoaded -= ViewModel_FileLoaded;
            ErrorsChanged -= ViewModel_ErrorsChanged;
        }

        #endregion Private Methods

        #region Destructor

        /// <summary>
        /// The finalizer only clears the record. It does not touch the file handler, which may
        /// already have been finalized.
        /// </summary>
        ~BelradorFileViewModelBase()
        {
            Dispose(false);
        }

        #endregion Destructor

        #region IDisposable Implementation

        /// <summary>
        /// Performs application-defined tasks associated with
        /// freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only on the first explicit Dispose. The record is cleared on
            // either path, so Model is null afterwards and RefreshProperties then does nothing.
            if (!_Disposed)
            {
                if (disposing)
                {
                    // dispose of the managed and unmanaged resources.

                    // unsubscribe from the handler
                    UnsubscribeFromEvents();

                    // dispose of the data handler
                    if (_FileHandler != null) _FileHandler.Dispose();
                }

                // set large fields to null.

                _Model = null;
            }
            _Disposed = true;
        }

        #endregion IDisposable Implementation
    }
}

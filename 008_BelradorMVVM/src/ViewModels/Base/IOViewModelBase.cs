/*
 * Connects a TModel instance to file storage for a view model. Paths are built from DefaultFolder,
 * a file name and DefaultExtension, and every load or save command, dialog and default-file method
 * ends in LoadFromPath or SaveToPath. Loading can check the file's version, then deserializes
 * through a per-instance helper, assigns the abstract Model, raises a notification for each public
 * model property, clears RequireSave and raises FileLoaded. Saving trims repeated extensions,
 * stamps CurrentVersion on versionable models, serializes, and updates FileName and FileSavedAt
 * only on success. The Extensions dictionary feeds the dialog filters, the filter index and
 * extension trimming.
 */
using Belrador.Logging;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Modules.FileCommands;
using Belrador.MVVM.Utils.FileBackUp;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.Utils.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// TModel needs a public parameterless constructor because the version check creates a fresh
    /// instance just to test whether it implements IVersionable.
    /// </summary>
    public abstract class IOViewModelBase<TModel> : ValidatableBindableBase, 
                                                    IDefaultFileViewModelBase,
                                                    IFileViewModelBase,
                                                    IBelradorFileInfo,
                                                    IFileCommands,
                                                    IDisposable
                                                    where TModel : class, new()
    {
        #region Constructor

        public IOViewModelBase()
        {
            // The log name comes from the runtime subclass type, so each subclass logs to its own
            // file. _ExceptionLogPath stays null until DefaultFolder is assigned and prefixes this
            // name.
            _ExceptionLogName = $"{GetType().Name}{"ErrorLog"}.txt";
            FileName = string.Empty;
            FileSavedAt = string.Empty;
            Extensions = new Dictionary<string, string>();
            // Initialize runs after the fields above are set; it builds the commands and the
            // ignore list and hooks ErrorsChanged.
            Initialize();
        }

        #endregion

        #region Properties

        public string CurrentVersion { get; protected set; }

        public string DefaultExtension
        {
            get { return _DefaultExtension; }
            protected set
            {
                // Only a real change triggers the side effects. The extension is registered only
                // if an export format is already set; the DefaultSelectedExportFormat setter
                // covers the reverse order, so either order yields one entry. For example,
                // extension "cfg" plus format "Config" gives Extensions["cfg"] = "Config".
                if (SetProperty(ref _DefaultExtension, value))
                {
                    if (!Extensions.ContainsKey(value) && !string.IsNullOrEmpty(DefaultSelectedExportFormat))
                        Extensions.Add(value, DefaultSelectedExportFormat);

                    SetSelectedFileExtIfEmpty();
                    // The backup helper is created at most once, when DefaultFolder and
                    // DefaultExtension are first both non-empty, so later changes to either do not
                    // move the backup target.
                    CreateFileBackUpHelper();
                }
            }
        }

        public string DefaultFolder
        {
            get { return _DefaultFolder; }
            set
            {
                // The folder is joined to file names with plain concatenation, so it needs a
                // trailing directory separator. For example, "C:\data\" gives the default file
                // "C:\data\Default.cfg" and a log file in that same folder.
                _ExceptionLogPath = value + _ExceptionLogName;
                _DefaultFolder = value;

                // Setting the folder also tries the one-time backup helper creation, in case the
                // extension was set first.
                CreateFileBackUpHelper();
            }
        }

        public string DefaultSelectedExportFormat
        {
            get { return _DefaultSelectedExportFormat; }
            set
            {
                if (SetProperty(ref _DefaultSelectedExportFormat, value))
                {
                    // With no extension there is no key to register yet; the DefaultExtension
                    // setter adds the pair once an extension arrives.
                    if (string.IsNullOrEmpty(DefaultExtension))
                        return;

                    if (!Extensions.ContainsKey(DefaultExtension) && !string.IsNullOrEmpty(value))
                        Extensions.Add(DefaultExtension, value);
                }
            }
        }

        [Obsolete("Use DefaultExtension")]
        public string Extension 
        { 
            get { return _DefaultExtension; }
            protected set
            {
                // This writes the same backing field and raises the notification under the name
                // DefaultExtension. Unlike the DefaultExtension setter, it skips defaulting
                // SelectedFileExt and creating the backup helper.
                if (SetProperty(ref _DefaultExtension, value, "DefaultExtension"))
                    if (!Extensions.ContainsKey(value) && !string.IsNullOrEmpty(DefaultSelectedExportFormat))
                        Extensions.Add(value, DefaultSelectedExportFormat);
            }
        }

        public string FileErrorMessage
        {
            get { return _ErrorMessage; }
            protected set { SetProperty(ref _ErrorMessage, value); }
        }

        public string FileName
        {
            get { return _FileName; }
            protected set 
            { 
                // ShortFileName is computed from FileName, so its notification has to be raised by
                // hand whenever FileName actually changes.
                if (SetProperty(ref _FileName, value))
                    RaisePropertyChanged("ShortFileName");
            }
        }

        public string FileSavedAt
        {
            get { return _FileSavedAt; }
            protected set { SetProperty(ref _FileSavedAt, value); }
        }

        public bool IsFileLoaded
        {
            get { return _IsFileLoaded; }
            private set { SetProperty(ref _IsFileLoaded, value); }
        }

        public bool IsFileLoading
        {
            get { return _IsFileLoading; }
            protected set { SetProperty(ref _IsFileLoading, value); }
        }

        /// <summary>
        /// Guard for RefreshProperties; it is true only while that method is raising notifications.
        /// </summary>
        public bool IsRefreshing { get; private set; }

        public BelradorCommand LoadCommand { get; private set; }

        public BelradorCommand LoadDefaultCommand { get; private set; }

        public BelradorCommand NewFileCommand { get; private set; }

        public BelradorCommand SaveToCurrentFileCommand { get; private set; }

        public bool RequireSave
        {
            get { return _RequireSave; }
            set { SetProperty(ref _RequireSave, value); }
        }

        public virtual string RequireSaveMessage { get { return _RequireSaveMessage; } }

        public BelradorCommand SaveCommand { get; private set; }

        public BelradorCommand SaveDefaultCommand { get; private set; }

        [Obsolete("Use DefaultSelectedExportFormat")]
        public string SelectedExportFormat
        {
            get { return _DefaultSelectedExportFormat; }
            set
            {
                if (SetProperty(ref _DefaultSelectedExportFormat, value, "DefaultSelectedExportFormat"))
                    if (!string.IsNullOrEmpty(DefaultExtension) && !Extensions.ContainsKey(DefaultExtension) && !string.IsNullOrEmpty(value))
                        Extensions.Add(DefaultExtension, value);
            }
        }

        public string SelectedFileExt
        {
            get { return _SelectedFileExt; }
            private set { SetProperty(ref _SelectedFileExt, value); }
        }

        public string SelectedFileName
        {
            get { return _SelectedFileName; }
            private set { SetProperty(ref _SelectedFileName, value); }
        }

        public string ShortFileName
        {
            get
            {
                string sFileName = "";
                if (string.IsNullOrWhiteSpace(FileName))
                {
                    sFileName = "File Not Loaded";
                }
                else
                {
                    try
                    {
                        // FileInfo throws on malformed paths. Such a failure is logged, and the
                        // property returns an empty string instead of throwing into a binding.
                        FileInfo fi = new FileInfo(FileName);
                        sFileName = fi.Name;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.WriteToFile(ex, _ExceptionLogPath, true, false);
                    }
                }
                return sFileName;
            }
        }

        /// <summary>
        /// This reads the backing field directly. With folder "C:\data\" and extension "cfg" it
        /// gives "C:\data\Default.cfg".
        /// </summary>
        protected virtual string DefaultFilePath { get { return $"{_DefaultFolder}{"Default"}.{DefaultExtension}"; } }

        /// <summary>
        /// With the base GetNewFileName this gives, for example, "C:\data\New File.cfg"; an
        /// override of GetNewFileName changes only the middle part.
        /// </summary>
        protected virtual string NewFilePath { get { return $"{DefaultFolder}{GetNewFileName()}.{DefaultExtension}"; } }

        /// <summary>
        /// Callers going through the interface get the protected, overridable path, so a subclass
        /// override is what they see.
        /// </summary>
        string IDefaultFileViewModelBase.DefaultFilePath => DefaultFilePath;

        /// <summary>
        /// This is created lazily if null, although Initialize already fills it with this class's
        /// own state property names.
        /// </summary>
        protected List<string> RequiredSaveIgnoreList { 
            get
            {
                if (_RequiredSaveIgnoreList == null)
                    _RequiredSaveIgnoreList = new List<string>();

                return _RequiredSaveIgnoreList;
            } 
        }

        /// <summary>
        /// Maps an extension without its leading dot to the label shown in dialog filters. Keys are
        /// unique, so the first registration of an extension keeps its label.
        /// </summary>
        private Dictionary<string,string> Extensions { get; }

        #endregion

        #region Events

        public delegate void FileLoadedHandler(object sender, string fileName);
        public delegate void FileLoadingHandler(object sender, string fileName);
        public delegate void FileSavedHandler(object sender, string fileName);
        public delegate void FileSavingHandler(object sender, string fileName);

        /// <summary>
        /// FileLoaded and FileSaved pass FileName after it has been updated; FileLoading and
        /// FileSaving pass the path about to be used.
        /// </summary>
        public event FileLoadedHandler FileLoaded;
        public event FileLoadingHandler FileLoading;
        public event FileSavedHandler FileSaved;
        public event FileSavingHandler FileSaving;

        #endregion

        #region Public Methods

        /// <summary>
        /// This only sets a flag. It takes effect at the next RefreshProperties call, which a load
        /// makes only while auto broadcast is enabled.
        /// </summary>
        public void AllowInvalidValuesOnFileLoad() { _PreventInvalidValuesOnFileLoad = false; }

        public bool LoadFromPath(string path)
        {
            // Empty and missing paths are rejected before IsFileLoading or any hook or event is
            // touched, so no FileLoading event is raised for them.
            if (string.IsNullOrWhiteSpace(path))
            {
                FileErrorMessage = $"{ nameof(LoadFromPath)}: path cannot be null or empty.  Data Model Type is {typeof(TModel).Name}";
                ExceptionLogger.WriteToFile($"{ nameof(LoadFromPath)}: path cannot be null or empty.  Data Model Type is {typeof(TModel).Name}", _ExceptionLogPath, true, false, true);
                return false;
            }

            if (!File.Exists(path))
            {
                FileErrorMessage = $"{ nameof(LoadFromPath)}: file does not exist at path {path}";
                ExceptionLogger.WriteToFile($"{ nameof(LoadFromPath)}: file does not exist at path {path}", _ExceptionLogPath, true, false, true);
                return false;
            }

            bool success = false;
            try
            {
                //first raise the file loading event
                IsFileLoading = true;
                // The subclass hook runs before external FileLoading subscribers.
                OnFileLoading();
                RaiseFileLoading(path);

                //if we're checking for version compatibility, this is where we do it
                if (_CheckFileVersionCompatibility)
                    CheckFileVersionCompatibility(path);

                // A version mismatch, or a failed deserialization, throws into the catch below.
                // The load then returns false with the reason in FileErrorMessage, and Model is
                // left unchanged.
                DeserializeResult<TModel> deResult = _SerializationHelper.Deserialize(path);
                if (!deResult.WasSuccessful)
                    throw new Exception($"Deserialization Failed. Error: {deResult.ErrorMessage}");

                // Model is assigned before the refresh because RefreshProperties reads Model's
                // runtime type and returns early while Model is null.
                Model = deResult.DeserializedModel;

                if (_AutoBroadcastOnFileLoad)
                    RefreshProperties();

                // RequireSave is cleared after the refresh, so a successful load always ends with
                // RequireSave false, whatever the notifications did. FileName is set before
                // RaiseFileLoaded, which passes it on to subscribers.
                IsFileLoaded = true;
                RequireSave = false;
                FileSavedAt = "";
                FileName = path;
                OnFileLoaded();
                RaiseFileLoaded();
                success = true;
            }
            catch (Exception ex)
            {
                // A throw from OnFileLoaded or a FileLoaded handler also lands here, so the method
                // returns false even though Model, IsFileLoaded and FileName have already changed.
                FileErrorMessage = $"{ nameof(LoadFromPath)} {path} Error: {ex.Message}";
                ExceptionLogger.WriteToFile($"{ nameof(LoadFromPath)}: File Path is {path}", ex, _ExceptionLogPath, true, false);
                Trace.WriteLine(FileErrorMessage);
                Trace.WriteLine(ex.StackTrace);
                success = false;
            }
            finally
            {
                // The busy flag is reset on both the success and the failure path.
                IsFileLoading = false;
            }
            return success;
        }

        public void PreventInvalidValuesOnFileLoad() { _PreventInvalidValuesOnFileLoad = true; }

        public bool SaveToPath(string path)
        {
            // Both validation failures return before FileSaving is raised.
            if (string.IsNullOrWhiteSpace(path))
            {
                FileErrorMessage = $"{nameof(SaveToPath)}: path cannot be null or empty.  Data Model Type is {typeof(TModel).Name}";
                ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath, true, false, true);
                return false;
            }

            if (Model == null)
            {
                FileErrorMessage = $"{nameof(SaveToPath)}: Could not save, data model is null.  Save path is {path}";
                ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath, true, false, true);
                return false;
            }

            // Trimming happens first, so subscribers, the serializer and FileName all see the
            // trimmed path.
            string sPath = TrimDuplicateFileExtensions(path);

            // This is raised outside the try, so an exception from a subscriber propagates to the
            // caller instead of becoming a false return.
            FileSaving?.Invoke(this, sPath);

            bool blWasSaveToFile = false;

            try
            {
                // The version is stamped on the live model before serializing, so it stays changed
                // even if serialization then fails.
                UpdateModelToCurrentVersion();
                SerializeResult sResult = _SerializationHelper.Serialize(sPath, Model);
                if (!sResult.WasSuccessful)
                    throw new Exception($"Serialization Failed.  Was StreamWriter: {sResult.WasStreamWriterError}, Was Xml Serializer: {sResult.WasXmlSerializerError}, Error: {sResult.ErrorMessage}");

                blWasSaveToFile = true;

                //these should only be set if the save was successful
                RequireSave = false;
                FileName = sPath;
                // Only the time of day is recorded in the status text.
                FileSavedAt = $"File Saved. {DateTime.Now.ToShortTimeString()}";
                OnFileSaved();
                RaiseFileSaved();
            }
            catch (Exception ex)
            {
                // On failure, FileName, RequireSave and FileSavedAt keep their old values. The log
                // line uses the untrimmed path, while FileErrorMessage uses the trimmed one.
                ExceptionLogger.WriteToFile($"{ nameof(SaveToPath)}: File Path is {path}", ex, _ExceptionLogPath, true, false);
                FileErrorMessage = $"{nameof(StreamWriter)}: {sPath} Error: {ex.Message}";
                Trace.WriteLine(FileErrorMessage);
                Trace.WriteLine(ex.StackTrace);
            }
            return blWasSaveToFile;
        }

        public bool SaveToSelectedFilePath()
        {
            // CallSaveDialog stores the chosen path in SelectedFileName, which is then saved to.
            // Cancelling returns false without saving.
            if(!CallSaveDialog())
            {
                return false;
            }

            return SaveToPath(SelectedFileName);
        }

        public void SetSelectedFileExt(string selectedFileExt) { SelectedFileExt = selectedFileExt; }
        #endregion

        #region Public Abstract Members

        public void LoadNewFileDefaults()
        {
            // Defaults are applied and validated, and FileName points at NewFilePath, but nothing
            // is written to disk and IsFileLoaded is left as it was.
            SetModelDefaultValues();
            ValidateProperties();
            FileName = NewFilePath;
        }

        /// <summary>
        /// Returns true only when an existing default file loads. In both create cases it returns
        /// false even though the model now holds defaults and the file was written;
        /// FileErrorMessage says which case happened.
        /// </summary>
        public virtual bool LoadDefaultFile()
        {
            try
            {
                bool blSuccess = false;
                // A zero-length file counts as missing, so it goes down the create branch and is
                // overwritten without a backup.
                if (DoesDefaultFileExist())
                {
                    blSuccess = LoadFromDefaultFilePath();
                }
                else
                {
                    // Defaults are set before the save because SaveToPath rejects a null Model.
                    SetModelDefaultValues();
                    if (!SaveToPath(DefaultFilePath))
                        throw new Exception($"{ nameof(LoadDefaultFile)}: Save initial default file {DefaultFilePath} failed");

                    FileErrorMessage = $"{ nameof(LoadDefaultFile)}: the initial default file {DefaultFilePath} was created.";
                    ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath, true, false, true);
                    return false;
                }

                if (!blSuccess)
                {
                    // The unreadable file is backed up before it is overwritten. The backup result
                    // is not checked, and it is false when no helper exists yet.
                    SetModelDefaultValues();
                    BackUpDefaultFile();

                    if (!SaveToPath(DefaultFilePath))
                        throw new Exception($"{ nameof(LoadDefaultFile)}: Save new default file {DefaultFilePath} failed.");

                    FileErrorMessage = $"{ nameof(LoadDefaultFile)}: The old default file could not be loaded, a new default file {DefaultFilePath} was created.";
                    ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath, true, false, true);
                    return false;
                }

                // RequireSave is cleared again here, although the successful LoadFromPath call has
                // already cleared it.
                RequireSave = false;
                return blSuccess;
            }
            catch (Exception ex)
            {
                // This catches the explicit throws above and anything thrown by the subclass's
                // SetModelDefaultValues.
                FileErrorMessage = ex.Message;
                ExceptionLogger.WriteToFile(ex, _ExceptionLogPath, true, true);
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return false;
            }
        }

        public virtual string GetNewFileName()
        {
            return "New File";
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs inside LoadFromPath's try after the model and flags are updated and before
        /// FileLoaded. An exception here makes the load return false even though Model and FileName
        /// have already changed.
        /// </summary>
        protected virtual void OnFileLoaded()
        {

        }

        protected virtual void OnFileLoading()
        {

        }

        /// <summary>
        /// Runs after FileName and RequireSave are updated. An exception here is caught and turns
        /// the result false even though the file was written.
        /// </summary>
        protected virtual void OnFileSaved()
        {

        }

        /// <summary>
        /// Blank versions are ignored and duplicates are skipped. Later lookups are exact,
        /// case-sensitive string matches.
        /// </summary>
        protected void AddCompatibleVersion(string version)
        {
            if (string.IsNullOrWhiteSpace(version)) return;

            if (!_CompatibleVersions.Contains(version))
                _CompatibleVersions.Add(version);
        }

        protected void AddCompatibleVersions(IEnumerable<string> versions)
        {
            if (versions == null) return;

            foreach (string version in versions)
                AddCompatibleVersion(version);
        }

        /// <summary>
        /// Registers the extension with itself as the label, so "xml" gives the filter "xml files
        /// (*.xml)|*.xml". An existing key keeps its current label.
        /// </summary>
        protected void AddExtensionAndExportFormat(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension))
                return;

            if (Extensions.ContainsKey(extension))
            {
                return;
            }

            Extensions.Add(extension, extension);
        }

        protected void AddToIgnoreList(string propertyName)
        {
            _RequiredSaveIgnoreList.Add(propertyName);
        }

        /// <summary>
        /// Unlike LoadFileFromDialog, this only picks a file. It derives SelectedFileExt from the
        /// chosen name, stores SelectedFileName and leaves loading to the caller.
        /// </summary>
        protected bool CallLoadDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            // Set filter for file extension and default file extension
            dlg.DefaultExt = DefaultExtension;
            dlg.Filter = BuildFilter();
            // This preselects the filter whose extension matches SelectedFileExt.
            dlg.FilterIndex = GetExtensionIndex();
            dlg.InitialDirectory = _DefaultFolder;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The extension is derived before SelectedFileName is set, so a name without a
                // usable extension leaves SelectedFileName unchanged.
                if(!GetSelectedFileExtFromDialogFileName(dlg.FileName))
                {
                    return false;
                }

                SelectedFileName = dlg.FileName;
                return true;
            }

            return false;
        }

        protected void DisableAutoBroadcastOnFileLoad() { _AutoBroadcastOnFileLoad = false; }
        protected void DisableFileVersionCompatiblityChecking() { _CheckFileVersionCompatibility = false; }

        protected bool DoesDefaultFileExist()
        {
            //first check if the file exists
            try
            {
                if(!File.Exists(DefaultFilePath))
                {
                    return false;
                }

                // An empty file is treated like a missing one, so LoadDefaultFile recreates it
                // instead of failing to deserialize.
                long lenth = new FileInfo(DefaultFilePath).Length;
                if(lenth <= 0)
                {
                    return false;
                }

                return true;
            }
            catch(Exception ex)
            {
                // Any exception, such as from an invalid path, is logged, and the method falls
                // through to return false.
                string strFilePath = DefaultFilePath;
                if (string.IsNullOrWhiteSpace(strFilePath))
                    strFilePath = "Path is null or empty";

                ExceptionLogger.WriteToFile($"{nameof(DoesDefaultFileExist)}: Default File Path is {strFilePath}", ex, _ExceptionLogPath, true, false);
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return false;
        }

        protected void EnableAutoBroadcastOnFileLoad() { _AutoBroadcastOnFileLoad = true; }
        protected void EnableFileVersionCompatiblityChecking() { _CheckFileVersionCompatibility = true; }

        /// <summary>
        /// Needs DefaultFileName not empty and DefaultFolderLocation set
        /// </summary>
        /// <param name="arg"></param>
        protected void LoadDefaultExecute(object arg)
        {
            LoadFromDefaultFilePath();
        }

        /// <summary>
        /// Ask the file loaded method to load the model as an XML serialized file type 'T'. 
        /// Then ask the subscribers to refresh with the new model data.
        /// </summary>
        protected bool LoadFromDefaultFilePath()
        {
            return LoadFromPath(DefaultFilePath);
        }

        /// <summary>
        /// Uses broadcast to refresh observer properties
        /// </summary>
        protected void RefreshProperties()
        {
            if(Model == null)
                return;

            // IsRefreshing makes a nested call do nothing while this method is still raising
            // notifications.
            if (IsRefreshing)
                return;

            IsRefreshing = true;

            // PreventInvalidRangeValues runs only when the flag is set. AllowInvalidRangeValues,
            // further down, is scheduled in every case, about 500 ms later, on a task continuation
            // that outlives this call.
            if (_PreventInvalidValuesOnFileLoad)
                PreventInvalidRangeValues();

            try
            {
                // Notifications use the model type's public property names, so they update only
                // bindings to view model properties with those same names. A reflection error
                // stops the remaining notifications.
                List<PropertyInfo> list = ReflectionHelper.GetPublicProperties(Model.GetType()).ToList();

                foreach (PropertyInfo property in list)
                {
                    RaisePropertyChanged(property.Name);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile($"{nameof(RefreshProperties)}: Data Model Type is {typeof(TModel).Name}", ex, _ExceptionLogPath, true, false);
                Trace.WriteLine("IOViewModelBase.RefreshProperties() Exception");
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }

            System.Threading.Tasks.Task.Delay(500).ContinueWith((_) => AllowInvalidRangeValues());
            // IsRefreshing is cleared right away, before the delayed AllowInvalidRangeValues call
            // runs.
            IsRefreshing = false;
        }

        /// <summary>
        /// Blank extensions and extensions that are not registered are ignored.
        /// </summary>
        protected void RemoveExtensionAndExportFormat(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension))
                return;

            if (!Extensions.ContainsKey(extension))
            {
                return;
            }

            Extensions.Remove(extension);
        }

        /// <summary>
        /// Needs DefaultFileName not empty and DefaultFolderLocation set.
        /// </summary>
        /// <param name="arg"></param>
        protected void SaveDefaultExecute(object arg)
        {
            SaveToDefaultFile();
        }

        public bool SaveToDefaultFile()
        {
            return SaveToPath(DefaultFilePath);
        }

        protected void UpdateSaveCommandsCanExecute(object arg)
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            if (SaveDefaultCommand != null)
                SaveDefaultCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds one "label files (*.ext)|*.ext" pair per entry in dictionary order and always
        /// ends with "All files". For example, {"cfg":"Config"} gives "Config files
        /// (*.cfg)|*.cfg|All files (*.*)|*.*".
        /// </summary>
        private string BuildFilter()
        {
            List<string> tmpList = new List<string>();

            string strReturn = string.Empty;

            foreach (KeyValuePair<string,string> kv in Extensions)
            {
                tmpList.Add($"{kv.Value} files (*.{kv.Key})|*.{kv.Key}");
            }

            foreach (string str in tmpList)
            {
                strReturn += $"{str}|";
            }

            strReturn += "All files (*.*)|*.*";

            return strReturn;
        }

        /// <summary>
        /// Returns a configured dialog without showing it; showing and disposing it is left to the
        /// caller.
        /// </summary>
        protected SaveFileDialog GetSaveDialog()
        {
            // Set filter for file extension and default file extension
            return new SaveFileDialog
            {
                DefaultExt = DefaultExtension,
                Filter = BuildFilter(),
                FilterIndex = GetExtensionIndex(),
                InitialDirectory = DefaultFolder
            };
        }

        /// <summary>
        /// Preselects the filter for SelectedFileExt, unlike Save, which always starts on the first
        /// filter.
        /// </summary>
        private bool CallSaveDialog()
        {
            //Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog()
            {
                DefaultExt = DefaultExtension,
                Filter = BuildFilter(),
                FilterIndex = GetExtensionIndex(),
                InitialDirectory = DefaultFolder
            };

            bool result;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SelectedFileName = dlg.FileName;
                result = true;
            }
            else
                result = false;

            return result;
        }

        private void CheckFileVersionCompatibility(string path)
        {
            // The file's version is read through the serialization helper before the file is
            // deserialized.
            string fileVersion = _SerializationHelper.GetFileVersion(path);

            bool isCompatible = GetIsFileVersionCompatibleWithCurrentVersion(fileVersion);
            if(!isCompatible)
                throw new Exception($"Current version {CurrentVersion} is incompatible with file version {fileVersion}");
        }

        /// <summary>
        /// Walks the same dictionary in the same order as BuildFilter, so the count matches the
        /// filter position. For example, with {"cfg","xml"} and SelectedFileExt "XML" it returns 2,
        /// because the match ignores case.
        /// </summary>
        private int GetExtensionIndex()
        {
            int index = 0;

            foreach (KeyValuePair<string, string> kv in Extensions)
            {
                index++;

                //1 indexed
                if (string.Equals(kv.Key, SelectedFileExt, StringComparison.OrdinalIgnoreCase))
                {
                    return index;
                }
            }

            // When nothing matches, the first filter is used.
            return 1;
        }

        /// <summary>
        /// A model type without IVersionable always passes. For a versionable model, a blank
        /// CurrentVersion accepts any file. Otherwise a blank file version is rejected, and only an
        /// exact match or an added compatible version passes. For example, CurrentVersion "2.0"
        /// with compatible "1.5" accepts "2.0" and "1.5" and rejects "1.0".
        /// </summary>
        private bool GetIsFileVersionCompatibleWithCurrentVersion(string fileVersion)
        {
            //if the data model doesn't contain a version whatsoever,
            //just return true
            if (new TModel() is IVersionable)
            {
                //if the current version isn't set for this app
                //I'm going to allow the file to be loaded, this forces
                //app developers to set the version in order to get the full
                //compatibility functionality
                if (string.IsNullOrWhiteSpace(CurrentVersion)) return true;

                //if the file version is null or empty, 
                if (string.IsNullOrWhiteSpace(fileVersion)) return false;

                if (fileVersion == CurrentVersion) return true;

                if (_CompatibleVersions.Contains(fileVersion)) return true;
            }
            else
            {
                return true;
            }

           return false;
        }

        /// <summary>
        /// Returns false only for a blank name or a blank derived extension. Otherwise it stores
        /// the extension in SelectedFileExt.
        /// </summary>
        private bool GetSelectedFileExtFromDialogFileName(string fileName)
        {
            //first validate the dialog result
            if (string.IsNullOrWhiteSpace(fileName)) return false;

            string sExt = string.Empty;

            string[] splitArray = fileName.Split('.');
            int index = splitArray.Length;
            if (!(index > 0))
                return false;

            //if any of the extensions contain multiple decimanls
            //under certain situations they may have to be combined to 
            //build the extension correctly
            bool blMutliDecimalExtensions = false;
            // The dot test looks at the labels (the dictionary values), not at the extension keys.
            foreach (KeyValuePair<string, string> kv in Extensions)
            {
                if (kv.Value.Contains('.'))
                    blMutliDecimalExtensions = true;
            }

            // For example, "C:\a\run.tar.gz" gives "gz", or "tar.gz" when some label contains a
            // dot. A name with no dot yields the whole string.
            sExt = splitArray[index - 1];
            if (blMutliDecimalExtensions && index > 1)
                sExt = $"{splitArray[index - 2]}.{sExt}";

            if (string.IsNullOrWhiteSpace(sExt))
                return false;

            SelectedFileExt = sExt;
            return true;
        }

        private void Initialize()
        {
            _IsFileLoading = false;
            _RequireSaveMessage = "Save Required";
            // These are the names of this class's own state properties; AddToIgnoreList appends to
            // this same list.
            _RequiredSaveIgnoreList = new List<string>()
            {
                "IsFileLoading",
                "IsFileLoaded",
                "FileName",
                "Model",
                "RequireSave",
                "FileSavedAt",
                "Errors"
            };

            // Both save commands are disabled while validation errors exist; the load commands can
            // always run.
            SaveCommand = new BelradorCommand(SaveExecute, SaveCanExecute, true);
            LoadCommand = new BelradorCommand(LoadExecute, LoadCanExecute, true);
            SaveDefaultCommand = new BelradorCommand(SaveDefaultExecute, SaveDefaultCanExecute, true);
            LoadDefaultCommand = new BelradorCommand(LoadDefaultExecute, LoadDefaultCanExecute, true);
            NewFileCommand = new BelradorCommand(NewFileCommandExecute);
            SaveToCurrentFileCommand = new BelradorCommand(SaveToCurrentFileExecute);
            // Re-evaluates the save commands whenever validation errors change. Dispose removes
            // this subscription.
            ErrorsChanged += IOViewModelBase_ErrorsChanged;
        }

        private void SaveToCurrentFileExecute(object obj)
        {
            // FileName is empty until a load, a save or LoadNewFileDefaults sets it, and
            // SaveToPath rejects an empty path with an error message.
            SaveToPath(FileName);
        }

        private void NewFileCommandExecute(object obj)
        {
            LoadNewFileDefaults();
        }

        private void IOViewModelBase_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            SaveCommand.RaiseCanExecuteChanged();
            SaveDefaultCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Always starts on the first filter and loads straight away; SelectedFileExt and
        /// SelectedFileName are not updated.
        /// </summary>
        public bool LoadFileFromDialog()
        {
            // Configure open file dialog box
            OpenFileDialog dlg = new OpenFileDialog();

            // Set filter for file extension and default file extension
            dlg.DefaultExt = DefaultExtension;
            dlg.Filter = BuildFilter();
            dlg.FilterIndex = 1;
            dlg.InitialDirectory = _DefaultFolder;

            bool success = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                success = LoadFromPath(dlg.FileName);
            }

            return success;
        }

        private bool LoadCanExecute(object arg)
        {
            return true;
        }

        private bool LoadDefaultCanExecute(object arg)
        {
            return true;
        }

        private void LoadExecute(object arg)
        {
            LoadFileFromDialog();
        }

        private void RaiseFileLoaded()
        {
            FileLoaded?.Invoke(this, FileName);
        }

        private void RaiseFileLoading(string path)
        {
            FileLoading?.Invoke(this, path);
        }

        private void RaiseFileSaved()
        {
            FileSaved?.Invoke(this, FileName);
        }

        /// <summary>
        /// This is the SaveCommand path: it starts on the first filter and saves whatever path the
        /// dialog returns.
        /// </summary>
        private bool Save()
        {
            //Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog()
            {
                DefaultExt = DefaultExtension,
                Filter = BuildFilter(),
                FilterIndex = 1,
                InitialDirectory = DefaultFolder
            };

            bool success = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                success = SaveToPath(dlg.FileName);
            }

            return success;
        }

        private bool SaveCanExecute(object arg)
        {
            if (HasErrors)
                return false;

            return true;
        }

        private bool SaveDefaultCanExecute(object arg)
        {
            if (HasErrors)
                return false;

            return true;
        }

        private void SaveExecute(object arg)
        {
            Save();
        }

        private void SetSelectedFileExtIfEmpty()
        {
            // SelectedFileExt is filled only while it is blank, so an earlier selection survives
            // later changes to DefaultExtension; when it is filled, it takes the DefaultExtension
            // value.
            if (!string.IsNullOrWhiteSpace(SelectedFileExt))
                return;

            if (string.IsNullOrWhiteSpace(DefaultExtension))
            {
                SelectedFileExt = "NONE";
            }

            SelectedFileExt = DefaultExtension;
        }

        private string TrimDuplicateFileExtensions(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
                return fileName;

            if (Extensions == null || !Extensions.Any())
                return fileName;

            bool blFoundDuplicateExtension = false;
            string sFoundExtension = "";
            // Only the part after the last directory separator is searched, so an extension-like
            // folder name does not count as a match.
            string sNamePart = fileName.Substring(fileName.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) + 1);
            foreach (string key in Extensions.Keys)
            {
                // Uses a plain substring match on the file name part, and the first key found wins, in dictionary order.
                if(sNamePart.Contains(key))
                {
                    blFoundDuplicateExtension = true;
                    sFoundExtension = key;
                    break;
                }
            }

            // A name that contains no registered key is returned unchanged, so no extension is
            // added to it.
            if (!blFoundDuplicateExtension)
                return fileName;

            if (string.IsNullOrWhiteSpace(sFoundExtension))
                sFoundExtension = DefaultExtension;

            string sExtension = "." + sFoundExtension;
            string sFileName = fileName;
            string[] extensionArray = sFoundExtension.Split('.');
            if (extensionArray.Length > 1)
            {
                // A dotted key such as "tar.gz" is removed piece by piece (".tar", then ".gz")
                // before ".tar.gz" is appended once.
                foreach (string s in extensionArray)
                {
                    //replace just the dot and the string
                    sFileName = sFileName.Replace("." + s, "");
                }
            }
            else
            {
                // With key "cfg", "C:\data\run.cfg.cfg" loses every ".cfg" and becomes
                // "C:\data\run", and the return adds one ".cfg" back. This replacement runs over
                // the whole path, not only the name part.
                sFileName = fileName.Replace(sExtension, "");
            }

            // A name that contains the key without ending in it gets the extension appended; for
            // example, key "cfg" turns "cfgnotes.txt" into "cfgnotes.txt.cfg".
            return sFileName + sExtension;
        }

        private void UpdateModelToCurrentVersion()
        {
            if (Model is IVersionable iv)
            {
                // The stamp is applied only when CurrentVersion is set, so a blank CurrentVersion
                // saves whatever version the model already holds.
                if (!string.IsNullOrWhiteSpace(CurrentVersion))
                    iv.Version = CurrentVersion;
            }
        }

        #endregion

        #region Private Fields

        private readonly string _ExceptionLogName;
        private string _ExceptionLogPath;
        private readonly List<string> _CompatibleVersions = new List<string>();
        /// <summary>
        /// Auto broadcast is on by default, while version checking, below, is off until
        /// EnableFileVersionCompatiblityChecking is called.
        /// </summary>
        private bool _AutoBroadcastOnFileLoad = true; //Default value
        private bool _CheckFileVersionCompatibility;
        private string _DefaultExtension;
        private string _DefaultFolder;
        private string _DefaultSelectedExportFormat;
        private string _ErrorMessage;
        private string _FileName;
        private string _FileSavedAt;
        private bool _IsFileLoaded;
        private bool _IsFileLoading;
        private bool _PreventInvalidValuesOnFileLoad;
        private List<string> _RequiredSaveIgnoreList;
        private bool _RequireSave;
        private string _RequireSaveMessage;
        private string _SelectedFileExt;
        private string _SelectedFileName;
        /// <summary>
        /// Created per instance and set to null by Dispose.
        /// </summary>
        private BelradorFileSerializationHelper<TModel> _SerializationHelper = new BelradorFileSerializationHelper<TModel>();
        /// <summary>
        /// Stays null until DefaultFolder and DefaultExtension have both been set.
        /// </summary>
        private FileBackUpHelper _FileBackUpHelper;

        #endregion

        #region Abstract Fields and Methods

        /// <summary>
        /// LoadNewFileDefaults calls this, and so does LoadDefaultFile before it writes a fresh
        /// default file. It must leave Model non-null, or that save fails and LoadDefaultFile
        /// returns false.
        /// </summary>
        protected abstract void SetModelDefaultValues();

        /// <summary>
        /// LoadFromPath assigns the deserialized instance here, and saving reads it back; the
        /// implementation decides where it is stored.
        /// </summary>
        protected abstract TModel Model { get; set; }

        #endregion

        #region File BackUp and Restore Methods

        private void CreateFileBackUpHelper()
        {
            if (_FileBackUpHelper != null)
                return;

            if (string.IsNullOrWhiteSpace(DefaultFolder))
                return;

            if (string.IsNullOrWhiteSpace(DefaultExtension))
                return;

            // The backup target is fixed to DefaultFilePath as it is at creation, with ".BackUp"
            // passed along to the helper.
            _FileBackUpHelper = new FileBackUpHelper(DefaultFilePath, ".BackUp");
        }

        private bool BackUpDefaultFile()
        {
            return _FileBackUpHelper?.BackUp() ?? false;
        }

        #endregion

        #region IDisposable Members

        private bool _Disposed;

        ~IOViewModelBase()
        {
            // The finalizer path does not unsubscribe from ErrorsChanged, because that is done
            // only when disposing is true.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls do nothing. Once disposed, the serialization helper is null, so
            // LoadFromPath and SaveToPath fail inside their try blocks and return false.
            if (_Disposed)
                return;

            if (disposing)
            {
                ErrorsChanged -= IOViewModelBase_ErrorsChanged;
            }

            _SerializationHelper = null;

            _Disposed = true;
        }

        #endregion
    }
}

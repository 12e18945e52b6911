/*
 * Wraps file dialogs and an XML serialization helper so a view model can load and save one data
 * model and bind to the file state. CallLoadDialog, Load, Save and CallSaveDialog build their
 * dialogs from the shared extension map through BuildFilter and GetExtensionIndex. Every load ends
 * in LoadFromPath and every save in SaveToPath, which do the serialization work, update the
 * bindable state and raise the file events. The default extension and export format should be set
 * before any dialog is shown, so that the map and the selected extension are filled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Belrador.MVVM.Utils.Serialization;
using Prism.Mvvm;
using System.IO;

namespace Belrador.MVVM.Utils.FileHandler
{
    /// <summary>
    /// Implements <see cref="IFileHandler{TDataModel}"/>.
    /// </summary>
    /// <typeparam name="TDataModel"></typeparam>
    internal sealed class BelradorFileHandler<TDataModel> :
                                                            BindableBase,
                                                            IFileHandler<TDataModel>,
                                                            IDisposable
                    where TDataModel :
                                        class,
                                        new()
    {
        internal BelradorFileHandler()
        {
        }

        #region Private Properties


        /// <summary>
        /// Maps each file extension (the key) to the label shown in dialog filters (the value); its
        /// enumeration order sets the 1-based filter indexes used by the dialogs.
        /// </summary>
        private Dictionary<string, string> _Extensions = new Dictionary<string, string>();

        private string _DefaultExtension;
        private string _DefaultFolder;
        private string _DefaultSelectedExportFormat;
        private string _ErrorMessage;
        private string _FileName = string.Empty;
        private string _FileSavedAt = string.Empty;
        private bool _IsFileLoaded;
        private bool _IsFileLoading;
        private bool _RequireSave;
        private string _SelectedFileExt;
        private string _SelectedFileName;

        private BelradorFileSerializationHelper<TDataModel> _SerializationHelper = new BelradorFileSerializationHelper<TDataModel>();

        #endregion

        public event FileLoadedHandler<TDataModel> FileLoaded;
        public event FileLoadingHandler FileLoading;
        public event FileSavedHandler FileSaved;
        public event FileSavingHandler FileSaving;

        /// <summary>
        /// Gets or sets the default extension i.e. .txt.
        /// </summary>
        public string DefaultExtension
        {
            get { return _DefaultExtension; }
            private set
            {
                // SetProperty returns false when the value is unchanged, so the map and the
                // selected extension are only touched on a real change.
                if (!SetProperty(ref _DefaultExtension, value)) return;

                // The pair is added only if an export format is already set; the format setter
                // adds it in the other case, so either setter may be called first.
                if (!_Extensions.ContainsKey(value) && !string.IsNullOrEmpty(DefaultSelectedExportFormat))
                    _Extensions.Add(value, DefaultSelectedExportFormat);

                SetSelectedFileExtIfEmpty();
            }
        }

        /// <summary>
        /// Gets the full path to the default file.
        /// </summary>
        public string DefaultFilePath
        {
            // The folder is joined directly, so it must end with a separator: folder "C:\Data\"
            // and extension "xml" give "C:\Data\Default.xml".
            get { return $"{_DefaultFolder}{"Default"}.{DefaultExtension}"; }
        }

        /// <summary>
        /// Gets the folder containing the default file.
        /// </summary>
        public string DefaultFolder
        {
            get { return _DefaultFolder; }
        }

        public string DefaultSelectedExportFormat
        {
            get { return _DefaultSelectedExportFormat; }
            private set
            {
                if (SetProperty(ref _DefaultSelectedExportFormat, value))
                {
                    if (string.IsNullOrEmpty(DefaultExtension)) return;
                    // For example, SetDefaultExtensionAndExportFormat("xml") sets the extension
                    // first, then this adds the pair "xml" → "xml".
                    if (!_Extensions.ContainsKey(DefaultExtension) && !string.IsNullOrEmpty(value)) _Extensions.Add(DefaultExtension, value);
                }
            }
        }

        public string FileErrorMessage
        {
            get { return _ErrorMessage; }
            private set
            {
                SetProperty(ref _ErrorMessage, value);
            }
        }

        public string FileName
        {
            get { return _FileName; }
            private set
            {
                // ShortFileName is derived from FileName, so its change is raised here as well.
                if (SetProperty(ref _FileName, value)) RaisePropertyChanged(nameof(ShortFileName));
            }
        }

        public string FileSavedAt
        {
            get { return _FileSavedAt; }
            private set
            {
                SetProperty(ref _FileSavedAt, value);
            }
        }

        public bool IsFileLoaded
        {
            get { return _IsFileLoaded; }
            private set
            {
                SetProperty(ref _IsFileLoaded, value);
            }
        }

        public bool IsFileLoading
        {
            get { return _IsFileLoading; }
            private set
            {
                SetProperty(ref _IsFileLoading, value);
            }
        }

        public bool RequireSave
        {
            get { return _RequireSave; }
            set
            {
                SetProperty(ref _RequireSave, value);
            }
        }

        public string RequireSaveMessage
        {
            get { return "Save Required"; }
        }

        public string SelectedFileExt
        {
            get { return _SelectedFileExt; }
            private set
            {
                SetProperty(ref _SelectedFileExt, value);
            }
        }

        public string SelectedFileName
        {
            get { return _SelectedFileName; }
            private set
            {
                SetProperty(ref _SelectedFileName, value);
            }
        }

        public string ShortFileName
        {
            get
            {
                var temp = "";
                if (string.IsNullOrWhiteSpace(FileName))
                {
                    temp = "File Not Loaded";
                }
                else
                {
                    // With no default folder the whole name is shown.
                    var tempF = string.IsNullOrEmpty(DefaultFolder) ? FileName : FileName.Replace(DefaultFolder, "");
                    temp = $"{tempF}";
                }
                return temp;
            }
        }

        /// <summary>
        /// The extension is used as both the key and the filter label; blank and already present
        /// extensions are ignored.
        /// </summary>
        public void AddExtensionAndExportFormat(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return;
            if (_Extensions.ContainsKey(extension)) return;

            _Extensions.Add(extension, extension);
        }

        /// <summary>
        /// Calls the <see cref="OpenFileDialog"/>.  May return false 
        /// if either the file did not load or a valid extension could not be determined.
        /// </summary>
        public bool CallLoadDialog()
        {
            // Only the chosen path and its extension are recorded here; nothing is loaded.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = DefaultExtension;
            dialog.Filter = BuildFilter();
            // Unlike Load and Save, this pre-selects the filter matching SelectedFileExt.
            dialog.FilterIndex = GetExtensionIndex();
            dialog.InitialDirectory = _DefaultFolder;
            var result = dialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                // The extension is stored in SelectedFileExt before SelectedFileName; if it cannot
                // be read, SelectedFileName keeps its earlier value.
                var tempbool =  (GetSelectedFileExtFromDialogFileName(dialog.FileName));
                
                if (!tempbool)
                {
                    return false;
                }

                SelectedFileName = dialog.FileName;

                return true;
            }
            return false;
        }

        /// <summary>
        /// This method is used to determine whether a defaulkt file exists.
        /// </summary>
        /// <returns>
        /// True if the default file exists; otherwise returns false.
        /// </returns>
        public bool DoesDefaultFileExist()
        {
            try
            {
                if (!File.Exists(DefaultFilePath))
                {
                    return false;
                }
                else
                {
                    var info = new FileInfo(DefaultFilePath);
                    var bytes = info.Length;
                    // An empty default file is treated as missing.
                    if (bytes <= 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while checking the file is written to debug output and counts as
                // the file not existing.
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
            return false;
        }

        public bool Load()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = DefaultExtension;
            dialog.Filter = BuildFilter();
            // The first extension in the map is always pre-selected here.
            dialog.FilterIndex = 1;
            dialog.InitialDirectory = _DefaultFolder;
            var success = dialog.ShowDialog();

            if (success == DialogResult.OK)
            {
                return LoadFromPath(dialog.FileName);
            }
            return false;
        }

        public bool LoadFromPath(string path)
        {
            bool success = false;

            DeserializeResult<TDataModel> sra = null;

            try
            {
                // IsFileLoading is set before listeners get FileLoading, so bindings already show
                // the busy state while they handle it.
                IsFileLoading = true;

                RaiseFileLoading(path);

                sra = _SerializationHelper.Deserialize(path);

                // An unsuccessful result is turned into an exception so that every failure takes
                // the single catch path that sets FileErrorMessage.
                if (!sra.WasSuccessful)
                    throw new Exception($"Deserialization Failed.  Was StreamWriter: {sra.WasStreamWriterError}, Was Xml Serializer: {sra.WasXmlSerializerError}, Error: {sra.ErrorMessage}");

                success = sra.WasSuccessful;
            }
            catch (Exception ex)
            {
                FileErrorMessage = $"LoadFromPath {path} Error: {ex.Message}";
                Trace.WriteLine(FileErrorMessage);
                Trace.WriteLine(ex.StackTrace);
                // On failure only the loading flag is reset; FileName, RequireSave and
                // IsFileLoaded keep their earlier values.
                IsFileLoading = false;
            }

            // On failure the loaded state is left as it was.
            // Listeners receive the model before FileName and IsFileLoaded change.
            if (success)
            {
                RaiseFileLoaded(sra.DeserializedModel);
                RequireSave = false;
                // A fresh load clears the earlier saved-at text.
                ResetFileSavedAt();
                FileName = path;
                IsFileLoading = false;
                IsFileLoaded = true;
            }
            return success;
        }

        public void RemoveExtensionAndExportFormat(string extension)
        {
            // Unknown extensions are ignored.
            if (!_Extensions.ContainsKey(extension)) return;

            _Extensions.Remove(extension);
        }

        public void ResetFileSavedAt()
        {
            FileSavedAt = string.Empty;
        }

        public bool Save(TDataModel dataModel)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = DefaultExtension;
            dialog.Filter = BuildFilter();
            dialog.FilterIndex = 1;
            dialog.InitialDirectory = DefaultFolder;
            var success = dialog.ShowDialog();

            // SaveToPath decides the final path, so it may differ from the one chosen in the
            // dialog.
            if (success == DialogResult.OK) return SaveToPath(dialog.FileName, dataModel);

            return false;
        }

        public bool SaveToPath(string path, TDataModel dataModel)
        {
            // The path is trimmed before FileSaving is raised, so listeners see the path that will
            // actually be written.
            var adjustPath = TrimDuplicateFileExtensions(path);

            FileSaving?.Invoke(this, adjustPath);

            bool success = false;
            try
            {
                var sra = _SerializationHelper.Serialize(adjustPath, dataModel);

                if (!sra.WasSuccessful)
                    throw new Exception($"Serialization Failed.  Was StreamWriter: {sra.WasStreamWriterError}, Was Xml Serializer: {sra.WasXmlSerializerError}, Error: {sra.ErrorMessage}");

                success = true;
                RequireSave = false;
                FileName = adjustPath;
                // The saved-at text holds only the local short time, such as "File Saved. 3:45
                // PM".
                FileSavedAt = string.Format("File Saved. {0}", DateTime.Now.ToShortTimeString());
            }
            catch (Exception ex)
            {
                FileErrorMessage = string.Format("StreamWriter: {0} Error: {1}", adjustPath, ex.Message);
                Trace.WriteLine(FileErrorMessage);
                Trace.WriteLine(ex.StackTrace);
            }

            // FileSaved is raised after FileName is updated, so it reports the trimmed path that
            // was written.
            if (success) RaiseFileSaved();

            return success;
        }

        public bool SaveToSelectedFilePath(TDataModel dataModel)
        {
            // If the dialog is cancelled nothing is saved and false is returned; SelectedFileName
            // keeps the chosen path even when the save then fails.
            if (!CallSaveDialog())
            {
                return false;
            }

            return SaveToPath(SelectedFileName, dataModel);
        }

        public void SetDefaultExtension(string defaultExtension)
        {
            DefaultExtension = defaultExtension;
        }

        public void SetDefaultExtensionAndExportFormat(string extension)
        {
            SetDefaultExtension(extension);
            SetDefaultSelectedExportFormat(extension);
        }

        public void SetDefaultFolder(string defaultFolder)
        {
            // The folder is stored without change notification, so DefaultFolder, DefaultFilePath
            // and ShortFileName do not raise PropertyChanged.
            _DefaultFolder = defaultFolder;
        }

        public void SetDefaultSelectedExportFormat(string defaultSelectedExportFormat)
        {
            DefaultSelectedExportFormat = defaultSelectedExportFormat;
        }

        public void SetSelectedFileExt(string selectedFileExt)
        {
            SelectedFileExt = selectedFileExt;
        }

        /// <summary>
        /// Each pair becomes one filter entry followed by a catch-all. For example, the map {"xml"
        /// → "XML"} gives "XML files (*.xml)|*.xml|All files (*.*)|*.*".
        /// </summary>
        private string BuildFilter()
        {
            var list = new List<string>();
            string format = string.Empty;
            foreach (var kvp in _Extensions)
            {
                list.Add(string.Format("{1} files (*.{0})|*.{0}", kvp.Key, kvp.Value));
            }

            foreach (var item in list)
            {
                format += string.Format("{0}|", item);
            }

            format += "All files (*.*)|*.*";

            return format;
        }

        private bool CallSaveDialog()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = DefaultExtension;
            dialog.Filter = BuildFilter();
            dialog.FilterIndex = GetExtensionIndex();
            dialog.InitialDirectory = DefaultFolder;
            var success = dialog.ShowDialog();
            if (success == DialogResult.OK)
            {
                SelectedFileName = dialog.FileName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the 1-based position of the first key equal to the upper-cased SelectedFileExt,
        /// so only upper-case keys can match. For example, keys "XML","TXT" and SelectedFileExt
        /// "txt" give 2. Without a match the first filter, 1, is used.
        /// </summary>
        private int GetExtensionIndex()
        {
            int result = 0;
            foreach (var kvp in _Extensions)
            {
                result++;
                if (kvp.Key.Equals(SelectedFileExt.ToUpper())) return result;
            }

            return 1;
        }

        private bool GetSelectedFileExtFromDialogFileName(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName)) return false;

            string ext = string.Empty;

            // The whole path is split, so dots in folder names also produce pieces.
            var split = fileName.Split(new char[] { '.' });

            int length = split.Length;

            if (length <= 0) return false;

            bool containsDotExtension = false;
            // If any export format label contains a dot, the extension is taken as two parts:
            // "C:\a\b.data.xml" gives "data.xml" instead of "xml".
            foreach (var item in _Extensions)
            {
                if (item.Value.Contains('.')) containsDotExtension = true;
            }

            ext = split[length - 1];

            if (containsDotExtension && length > 1)
            {
                ext = split[length - 2] + "." + ext;
            }
            // A name ending in a dot leaves an empty last piece, and false is returned.
            if (string.IsNullOrWhiteSpace(ext)) return false;

            SelectedFileExt = ext;
            return true;
        }

        /// <summary>
        /// The argument is ignored; the default file path is loaded.
        /// </summary>
        private void LoadDefaultExecute(object arg)
        {
            LoadFromPath(DefaultFilePath);
        }

        private void LoadExecute(object arg)
        {
            Load();
        }

        private void RaiseFileLoaded(TDataModel dataModel)
        {
            // The loaded model is passed as the event argument, with a null sender.
            FileLoaded?.Invoke(null, dataModel);
        }

        private void RaiseFileLoading(string path)
        {
            FileLoading?.Invoke(this, path);
        }

        /// <summary>
        /// FileName holds the path just written, because SaveToPath updates it before this is
        /// raised.
        /// </summary>
        private void RaiseFileSaved()
        {
            FileSaved?.Invoke(this, FileName);
        }

        private void SetSelectedFileExtIfEmpty()
        {
            // An extension that is already selected is kept.
            if (!string.IsNullOrWhiteSpace(SelectedFileExt)) return;
            if (string.IsNullOrWhiteSpace(DefaultExtension))
            {
                // "NONE" is stored when neither a selected nor a default extension exists.
                SelectedFileExt = "NONE";
                return;
            }
            SelectedFileExt = DefaultExtension;
        }

        private string TrimDuplicateFileExtensions(string fileName)
        {
            // Blank names and an empty extension map are returned unchanged.
            if (string.IsNullOrWhiteSpace(fileName)) return fileName;
            if (_Extensions == null || !_Extensions.Any()) return fileName;

            const char dot = '.';
            bool foundMatch = false;
            string matchingKey = "";
            // namePart is the text after the last directory separator; on a name without
            // separators, LastIndexOfAny returns -1, so the whole name is used.
            string namePart = fileName.Substring(fileName.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) + 1);
            foreach (var fileExt in _Extensions.Keys)
            {
                // Only the extension that ends the file name matches; the first such key in
                // dictionary order wins.
                if (namePart.EndsWith(dot + fileExt))
                {
                    foundMatch = true;
                    matchingKey = fileExt;
                    break;
                }
            }
            if (!foundMatch) return fileName;

            // A found key is never blank here, since it ended the file name after a dot.
            if (string.IsNullOrWhiteSpace(matchingKey)) matchingKey = DefaultExtension;
            var withDotForReplacing = dot + matchingKey;


            // Every occurrence of ".ext" in the file name is removed and a single one is appended.
            // For example, "a.xml.xml" becomes "a.xml"; a folder named "x.xml\" keeps its name.
            var temp = fileName.Substring(0, fileName.Length - namePart.Length) + namePart.Replace(withDotForReplacing, "");
            // The result ends with exactly one copy of the matched extension.
            return temp + withDotForReplacing;
        }


        #region IDisposable Support

        /// <summary>
        /// The finalizer and Dispose share one path; the managed-disposal block is empty, so both
        /// paths only release the serialization helper.
        /// </summary>
        ~BelradorFileHandler() { Dispose(false); }

        private bool _Disposed;

        public void Dispose() {
            Dispose(true);
            // SuppressFinalize stops the finalizer from running again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) {
            if (!_Disposed)
            {
                if (disposing)
                {
                    
                }

                // After disposal the serialization helper is null.
                _SerializationHelper = null;
            }
            _Disposed = true;
        }
        #endregion
    }
}

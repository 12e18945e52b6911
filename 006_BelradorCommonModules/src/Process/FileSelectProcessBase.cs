/*
 * Base for processes that let the user pick a file through a WinForms OpenFileDialog. Registered
 * extensions build the dialog's filter, and a chosen file sets SelectedFileExt and SelectedFile.
 * Each SelectedFile change publishes the path and a display name through the two publishers
 * created in the constructors. The file-select command is gated on IsBusy, and the enable/disable
 * overrides switch it along with the base commands.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Modules.Process.Commands;
using Belrador.MVVM.Commands;
using Belrador.Common.Modules.Process.Publishers;
using System.Windows.Forms;

namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// A base calss for processes that require a user to select a file to 
    /// interact with.
    /// </summary>
    public abstract class FileSelectProcessBase : ProcessBase, IFileSelectProcess
    {
        #region Fields

        private readonly FileNamePub _FileNamePub;
        private readonly FileSelectedPub _FileSelectedPub;
        /// <summary>
        /// Used as an ordered set: key and value are both the extension, and the enumeration order
        /// gives each extension its 1-based position in the dialog filter, which SetExtensionIndex
        /// counts.
        /// </summary>
        private readonly Dictionary<string, string> _Extensions = new Dictionary<string, string>();

        /// <summary>
        /// Holds the file selected.
        /// </summary>
        private string _SelectedFile;
        private string _SelectedFileExt;

        /// <summary>
        /// The extension of the file we are looking for.
        /// </summary>
        private string _Extension = string.Empty;

        /// <summary>
        /// The defautl start index that the file dialog will start filtering.
        /// </summary>
        private int _FilterIndex = 1;

        #endregion Fields

        #region Constructors

        public FileSelectProcessBase(IEventAggregator eventAggregator, string extension, string folderPath) : base(eventAggregator, true)
        {
            // Setting Extension registers it in _Extensions, so the constructor's extension is
            // normally the first filter entry, and the default index 1 selects it.
            this.Extension = extension;
            this.DefaultFolderPath = folderPath;
            // Uses the Name and ProcessGroup the base class holds after its constructor, whereas
            // the other constructor passes its own arguments to the publishers.
            this._FileSelectedPub = new FileSelectedPub(eventAggregator, this.Name, this.ProcessGroup);
            this._FileNamePub = new FileNamePub(eventAggregator, this.Name, this.ProcessGroup);
            this.FileSelectCommand = new BelradorCommand(this.FileSelectExecute, this.FileSelectCanExecute, true);
            // FileSelectCanExecute refuses while IsBusy; this names StartCommand's IsBusy as the
            // property monitored for that check.
            this.FileSelectCommand.MonitorPropertyForCanExecute(this.StartCommand, "IsBusy");
        }

        public FileSelectProcessBase(IEventAggregator eventAggregator, string name, string processGroup, string extension, string folderPath) : base(eventAggregator, name, processGroup, true)
        {
            this.Extension = extension;
            this.DefaultFolderPath = folderPath;
            this._FileSelectedPub = new FileSelectedPub(eventAggregator, name, processGroup);
            this._FileNamePub = new FileNamePub(eventAggregator, name, processGroup);
            this.FileSelectCommand = new BelradorCommand(this.FileSelectExecute, this.FileSelectCanExecute, true);
            this.FileSelectCommand.MonitorPropertyForCanExecute(this.StartCommand, "IsBusy");
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The folder the file dialog starts in.
        /// </summary>
        public string DefaultFolderPath { get; protected set; }

        /// <summary>
        /// The extention of the file to find.
        /// </summary>
        public string Extension
        {
            get { return _Extension; }
            protected set
            {
                // Only a changed, non-blank value is registered, and earlier extensions are not
                // removed, so the filter accumulates every extension ever set.
                if (SetProperty(ref _Extension, value, "Extension") && !string.IsNullOrWhiteSpace(value))
                {
                    if (!_Extensions.ContainsKey(value)) { _Extensions.Add(value, value); }
                }
            }
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public virtual string FileName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SelectedFile)) { return "No File Loaded"; }
                else
                {
                    // Strips the default folder from the path for display: with DefaultFolderPath
                    // "C:\Data\" and SelectedFile "C:\Data\run1.csv" this gives "Loaded File:
                    // run1.csv".
                    var file = string.IsNullOrEmpty(DefaultFolderPath) ? SelectedFile : SelectedFile.Replace(DefaultFolderPath, "");
                    return $"Loaded File: {file}";
                }
            }
        }

        /// <summary>
        /// Gets the file select command.
        /// </summary>
        public BelradorCommand FileSelectCommand { get; private set; }

        /// <summary>
        /// The path of the file that will be processed.
        /// </summary>
        public string SelectedFile
        {
            get { return _SelectedFile; }
            private set
            {
                // FileName is read after the field changes, so the published display name matches
                // the new path; clearing to empty publishes "No File Loaded".
                if (SetProperty(ref _SelectedFile, value, "SelectedFile"))
                {
                    RaisePropertyChanged("FileName");
                    _FileSelectedPub.SetValue(value);
                    _FileNamePub.SetValue(FileName);
                }
            }
        }

        /// <summary>
        /// The total extension of the file we have.
        /// </summary>
        public string SelectedFileExt
        {
            get { return _SelectedFileExt; }
            private set { SetProperty(ref _SelectedFileExt, value, "SelectedFileExt"); }
        }

        #endregion Properties

        #region Methods

        public override void DisableAllCommands()
        {
            base.DisableAllCommands();
            FileSelectCommand.Disable();
        }

        public override void EnableAllCommands()
        {
            base.EnableAllCommands();
            FileSelectCommand.Enable();
        }

        /// <summary>
        /// Adds an extension to the dialog.
        /// </summary>
        /// <param name="extension">The extension to be added to the dialog.</param>
        protected void AddExtensionAndExportFormat(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) { }
            else
            {
                // Duplicates and blank values are ignored, keeping each filter entry unique.
                if (_Extensions.ContainsKey(extension)) { return; }
                _Extensions.Add(extension, extension);
            }
        }

        protected void SetExtensionIndex(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return;
            int i = 0;

            // Counts 1-based positions and compares against the upper-cased argument, so only keys
            // stored in upper case match; with keys "CSV" and "XML", "xml" gives index 2. An empty
            // set leaves i at 0, which SetFilterIndex turns into 1.
            foreach (var key in _Extensions)
            {
                i++;
                if (key.Key.Equals(extension.ToUpper()))
                {
                    break;
                }
            }

            SetFilterIndex(i);
        }

        /// <summary>
        /// Sets the provided path as the selected file.
        /// </summary>
        /// <param name="path"></param>
        protected void SetInitialFileSelected(string path)
        {
            SelectedFile = path;
        }

        /// <summary>
        /// Build the filter
        /// </summary>
        private string BuildFilter()
        {
            List<string> filterLst = new List<string>();
            string filter = string.Empty;

            foreach (var key in _Extensions)
            {
                // Each extension becomes a description|pattern pair, e.g. "CSV" gives "CSV files
                // (*.CSV)|*.CSV"; the All files pair is appended last, so it sits at position
                // Count + 1.
                filterLst.Add(string.Format("{1} files (*.{0})|*.{0}", key.Key, key.Value));
            }

            foreach (var str in filterLst)
            {
                filter += $"{str}|";
            }

            // Add All Files
            filter += $"All files (*.*)|*.*";

            return filter;
        }

        private bool FileSelectCanExecute(object arg)
        {
            if (IsBusy) return false;
            else return true;
        }

        /// <summary>
        /// Execute the file select window to get the file name.
        /// </summary>
        private void FileSelectExecute(object obj)
        {
            OpenFileDialog ea = new OpenFileDialog();
            ea.DefaultExt = this.Extension;
            ea.Filter = BuildFilter();
            // OpenFileDialog.FilterIndex is 1-based, matching the positions SetExtensionIndex
            // computes.
            ea.FilterIndex = _FilterIndex;
            ea.InitialDirectory = this.DefaultFolderPath;
            if (ea.ShowDialog() == DialogResult.OK)
            {
                // The extension is parsed before SelectedFile is set, so anything reacting to the
                // SelectedFile change already sees the new SelectedFileExt.
                GetSelectedFileExtFromDialogFileName(ea.FileName);
                SelectedFile = ea.FileName;
            }
            else
            {
                // Cancelling clears the selection, which publishes an empty path and the "No File
                // Loaded" name.
                SelectedFile = string.Empty;
            }
        }

        private bool GetSelectedFileExtFromDialogFileName(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName)) return false;

            string ext = string.Empty;
            string[] extArray = fileName.Split('.');
            int i = extArray.Length;

            if (i <= 0) { return false; }
            else
            {
                // If any registered extension contains a dot, the last two segments form the
                // extension: "run.tar.gz" then gives "tar.gz" instead of "gz".
                bool hasSubType = false;
                foreach (var x in this._Extensions)
                {
                    if (x.Value.Contains('.')) hasSubType = true;
                }

                ext = extArray[i - 1];
                if (hasSubType && i > 1) ext = extArray[i - 2] + "." + ext;
            }

            // A name ending in a dot yields a blank last segment; SelectedFileExt is then left as
            // it was.
            if (string.IsNullOrWhiteSpace(ext)) { return false; }
            else
            {
                this.SelectedFileExt = ext;
                return true;
            }
        }

        /// <summary>
        /// Sets the filter index of the selection window.
        /// </summary>
        private void SetFilterIndex(int index)
        {
            // Any index outside 1..Count falls back to 1, so the trailing All files entry is never
            // chosen here.
            if (_Extensions == null || !_Extensions.Any()) _FilterIndex = 1;
            else if (index > _Extensions.Count()) _FilterIndex = 1;
            else if (index < 1) _FilterIndex = 1;
            else _FilterIndex = index;
        }

        #endregion Methods
    }
}

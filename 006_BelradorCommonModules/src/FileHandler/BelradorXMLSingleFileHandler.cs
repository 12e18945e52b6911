/*
 * Binds the XML file handler to one fixed file built from a directory, a name and an extension,
 * and makes sure a payload exists once construction ends. The constructor validates its inputs,
 * builds the path and creates the save command. It then loads the file, or falls back to the
 * default payload, which it writes straight back to disk. LoadFile and SaveFile both go through
 * the base class's load and save routines, which return false while another load or save on the
 * same object is in progress.
 */
using Belrador.MVVM.Commands;
using System;

namespace Belrador.Common.Modules.FileHandler
{
    public abstract class BelradorXMLSingleFileHandler<TPayLoad> : BelradorXMLFileHandler<TPayLoad> where TPayLoad : class, new()
    {
        private readonly string _DirectoryPath;
        private readonly string _FileExtension;
        private readonly string _FileName;
        private readonly string _FilePath;

        public BelradorXMLSingleFileHandler(TPayLoad defaultPayload, string fileExtension, string directoryPath, string fileName = "Default", string exceptionLogPath = @"C:\ZennoNor\Data\ErrorLogs\BelradorXMLFileHandlerErrorLog.txt") : base(exceptionLogPath)
        {
            if (string.IsNullOrWhiteSpace(fileExtension))
                throw new ArgumentNullException("fileExtension cannot be null, empty, or white space");
            if (string.IsNullOrWhiteSpace(directoryPath))
                throw new ArgumentNullException("directoryPath cannot be null, empty, or white space");
            if (string.IsNullOrWhiteSpace(fileName))
                throw new ArgumentNullException("fileName cannot be null, empty, or white space");
            if (defaultPayload == null)
                throw new ArgumentNullException("defaultPayload cannot be null");

            _FileExtension = fileExtension;
            _DirectoryPath = directoryPath;
            _FileName = fileName;
            // The directory and file name are joined with a separator where one is needed.
            _FilePath = System.IO.Path.Combine(_DirectoryPath, $"{_FileName}.{_FileExtension}");

            SaveFileCommand = new BelradorCommand(param => SaveFileCommandExecute(param), param => SaveFileCanExecute(param), true);

            // Subclass overrides of the payload hooks run here, before that subclass's own
            // constructor body.
            LoadInitialPayload(defaultPayload);
        }

        #region Methods
        private void SetDefaultPayloadAndSaveToFile(TPayLoad defaultPayload)
        {
            SetDefaultPayload(defaultPayload);

            // If the default payload cannot be saved, construction throws.
            if (!SaveFile())
                throw new Exception("PerformInitialLoad failed.  Could not save default payload");
        }

        private void LoadInitialPayload(TPayLoad defaultPayload)
        {
            // A file that is missing or empty counts as absent; a file that exists but fails to
            // load is replaced by the default.
            if (DoesFileExist(_FilePath))
            {
                if (!LoadFile())
                    SetDefaultPayloadAndSaveToFile(defaultPayload);
            }
            else
                SetDefaultPayloadAndSaveToFile(defaultPayload);
        }
        #endregion

        #region Commands
        public BelradorCommand SaveFileCommand { get; }

        private void SaveFileCommandExecute(object arg)
        {
            // The result is dropped, so a failed save shows only in FileErrorMessage and the error
            // log.
            SaveFile();
        }

        protected abstract bool SaveFileCanExecute(object arg);

        #endregion

        #region Methods

        protected bool LoadFile()
        {
            return GetPayloadFromFile(_FilePath);
        }

        protected bool SaveFile()
        {
            return SavePayloadToFile(_FilePath);
        }

        #endregion
    }
}

using Belrador.Common.Modules.Serialization;
using Belrador.Logging;
using System;
using System.Diagnostics;
using System.IO;
using Prism.Mvvm;

namespace Belrador.Common.Modules.FileHandler
{
    /// <summary>
    /// Loads and saves a payload as XML, logging failures and returning false instead of throwing.
    /// </summary>
    public abstract class BelradorXMLFileHandler<TPayload> : BindableBase, IFileHandler where TPayload : class, new()
    {
        #region Field
        private TPayload _Payload;
        private bool _Working;
        private readonly ISerializer<TPayload> _Serializer = new BelradorXMLSerializer<TPayload>();
        private object _PayloadLock = new object();
        #endregion

        #region Constructors

        public BelradorXMLFileHandler(string exceptionLogPath = @"C:\ZennoNor\Data\ErrorLogs\BelradorXMLFileHandlerErrorLog.txt")
        {
            if (string.IsNullOrWhiteSpace(exceptionLogPath))
                throw new ArgumentException($"{nameof(exceptionLogPath)} cannot be null, empty, or whitespace");

            ExceptionLogPath = exceptionLogPath;
        }

        #endregion Constructors

        #region Properties
        public string ExceptionLogPath { get; }
        public string FileErrorMessage { get; private set; }
        public bool IsPayloadLoaded { get; private set; }
        #endregion

        #region Methods
        protected abstract void OnPayloadSaved();
        protected abstract void OnPayloadChanged();
        protected abstract void OnPayloadChanging(TPayload oldPayload, TPayload newPayload);
        protected abstract void OnPayloadLoaded();

        /// <summary>
        /// A zero-length file counts as absent, so an empty file is treated the same as a missing
        /// one.
        /// </summary>
        protected bool DoesFileExist(string filePath)
        {
            try
            {
                bool exists = File.Exists(filePath);
                if (!exists)
                    return false;
                long size = new FileInfo(filePath).Length;
                if (size <= 0)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                var filePathExceptionLog = !string.IsNullOrWhiteSpace(filePath) ? filePath : "File Path is null or empty";
                // Any error while checking is logged and reported as not existing.
                ExceptionLogger.WriteToFile(string.Format("DoesFileExist: File Path is {0}", filePathExceptionLog), ex, ExceptionLogPath, true);
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return false;
        }

        protected void SetDefaultPayload(TPayload payload)
        {
            Payload = payload;
        }
        #endregion

        #region Properties
        public TPayload Payload
        {
            get
            {
                lock (_PayloadLock)
                {
                    return _Payload;
                }
            }
            private set
            {
                lock (_PayloadLock)
                {
                    bool different = false;
                    // Reference comparison; assigning the same instance raises neither the
                    // changing nor the changed hook.
                    if (_Payload != value)
                    {
                        //Only rasie payload changed if everything is done, so store the result in a flag while we do other stuff (i.e. raise Payload Changing).
                        different = true;

                        //Need to notify this object about a current change first before the value is actually changed.
                        //This allows it to clean up current state.
                        OnPayloadChanging(_Payload, value);
                    }
                    // Hooks run inside the lock, so they must not block on another thread that
                    // reads Payload.
                    _Payload = value;

                    if (different)
                        OnPayloadChanged();
                }
            }
        }
        #endregion

        #region File Functions

        protected bool GetPayloadFromFile(string filePath)
        {
            //If this filehandler is already being worked on but it's not done, then return false (so attempts to load + save cannot happen at the same time).
            if (_Working)
                return false;
            _Working = true;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                {
                    FileErrorMessage = $"GetPayloadFromFile: filePath cannot be null or empty.  Payload Type is {typeof(TPayload).Name}";
                    ExceptionLogger.WriteToFile(FileErrorMessage, ExceptionLogPath);
                    _Working = false;
                }
                return false;
            }
            else if (!File.Exists(filePath))
            {
                {
                    FileErrorMessage = $"GetPayloadFromFile: file path {filePath} does not exist";
                    ExceptionLogger.WriteToFile(FileErrorMessage, ExceptionLogPath);
                    _Working = false;
                }
                return false;
            }
            else
            {
                try
                {
                    //Attempt to deserialize the data.
                    var result = _Serializer.Deserialize(filePath);

                    //If that wasn't successful, then raise an exception so that the deserialization errors are constrained in one place.
                    if (!result.WasSuccessful)
                        throw new Exception($"Deserialization Failed. Error: {result.ErrorMessage}");

                    //Set the deserialized payload as the current payload.
                    Payload = result.DeserializedPayload;

                    // OnPayloadLoaded runs before IsPayloadLoaded is set, so it still sees the old
                    // flag.
                    OnPayloadLoaded();

                    IsPayloadLoaded = true;
                    //indicate that the task is successful.
                    return true;
                }
                catch (Exception ex)
                {
                    {
                        FileErrorMessage = $"GetPayloadFromFile, filePath: {filePath} Error: {ex.Message}";
                        ExceptionLogger.WriteToFile($"GetPayloadFromFile: File Path is {filePath}", ex, ExceptionLogPath);
                        // FileErrorMessage keeps the last failure text; it is not cleared on
                        // success.
                        Trace.WriteLine(FileErrorMessage);
                        Trace.WriteLine(ex.StackTrace);
                        return false;
                    }
                }
                finally
                {
                    _Working = false;
                }
            }
        }

        protected bool SavePayloadToFile(string filePath)
        {
            //If this filehandler is already being worked on but it's not done, then return false (so attempts to load + save cannot happen at the same time).
            if (_Working)
                return false;
            _Working = true;
            if(string.IsNullOrWhiteSpace(filePath))
            {
                {
                    FileErrorMessage = $"SavePayloadToFile: filePath cannot be null or empty.  Payload Type is {typeof(TPayload).Name}";
                    ExceptionLogger.WriteToFile(FileErrorMessage, ExceptionLogPath);
                    _Working = false;
                }
                return false;
            }
            else if (Payload == null)
            {
                {
                    FileErrorMessage = $"SavePayloadToFile: Could not save to file, payload is null.  Save file path is {filePath}";
                    ExceptionLogger.WriteToFile(FileErrorMessage, ExceptionLogPath);
                    _Working = false;
                }
                return false;
            }


            try
            {
                var result = _Serializer.Serialize(filePath, Payload);
                if (!result.WasSuccessful)
                    throw new Exception($"Serialization Failed.  Was StreamWriter: {result.WasStreamWriterError}, Was Xml Serializer: {result.WasXmlSerializerError}, Error: {result.ErrorMessage}");

                OnPayloadSaved();

                return true;
            }
            catch(Exception ex)
            {
                {
                    ExceptionLogger.WriteToFile($"SavePayloadToFile: File Path is {filePath}", ex, ExceptionLogPath);
                    FileErrorMessage = $"SavePayloadToFile: {filePath} Error: {ex.Message}";
                    Trace.WriteLine(FileErrorMessage);
                    Trace.WriteLine(ex.StackTrace);

                    return false;
                }
            }
            finally
            {
                _Working = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Marks a class that loads and saves its payload through a file.
    /// </summary>
    public interface IFileHandler
    {
    }
}

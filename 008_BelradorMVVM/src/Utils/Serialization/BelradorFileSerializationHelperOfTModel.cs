using System;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using Belrador.Logging;

namespace Belrador.MVVM.Utils.Serialization
{
    /// <summary>
    /// Utility class used to serialize and deserialize the specified TModel to and from file.
    /// This class accepts any <see langword="class"/> and expects that it has a default constructor and is public.
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    public sealed class BelradorFileSerializationHelper<TModel>
                where TModel :
                                    class,
                                    new()
    {

        /// <summary>
        /// Initializes the serializer.
        /// </summary>
        public BelradorFileSerializationHelper()
        {
            
        }

        private const string ERROR_LOG_PATH = "C:\\ZennoNor\\Data\\ErrorLogs\\BelradorFileSerializationHelperErrorLog.txt";

        /// <summary>
        /// Parses the parameter <paramref name="path"/> to find the version specified in the Version tag.
        /// Returns null if there was a problem finding the info, or if the file did not exist.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>The string representation of the Version tag, i.e. if the Version tag held "1.0.0" this is what is returned.</returns>
        public string GetFileVersion(string path)
        {
            // A missing file yields null rather than an exception, so callers treat "no file" and
            // "no version tag" the same.
            if (!File.Exists(path)) return null;
            try
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    // This is a plain text scan, not an XML parse; only the first Version element
                    // in the file is read.
                    const string version_tag = "<Version>";
                    const string end_tag = "</Version>";
                    string fileContents = sr.ReadToEnd();
                    if (string.IsNullOrWhiteSpace(fileContents))
                    {
                        return null;
                    }

                    if (!fileContents.Contains(version_tag)) return null;
                    int startTagLen = version_tag.Length;
                    int startIndex = fileContents.IndexOf(version_tag) + startTagLen;
                    var endIndex = fileContents.IndexOf(end_tag);

                    // The length is the gap between the end of the opening tag and the start of
                    // the closing tag. For "<Version>1.0.0</Version>" at offset 0, startIndex is 9
                    // and endIndex is 14, giving length 5 and "1.0.0".
                    var subrtrL = Math.Abs((startIndex - endIndex));

                    string temp = fileContents.Substring(startIndex, subrtrL);

                    return temp;
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged and swallowed, and the method falls through to return
                // null.
                ExceptionLogger.WriteToFile(
                    string.Format("GetFileVersion: Data Model Type is {0}. Path is {1}",
                                            typeof(TModel).Name,
                                            path),
                                ex,
                                ERROR_LOG_PATH,
                                true,
                                false);

                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Deserializes an object of type <typeparamref name="TModel"/>, from the file at path <paramref name="path"/>.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>The result holding the deserialized instance of <typeparamref name="TModel"/> and any error information.</returns>
        public DeserializeResult<TModel> Deserialize(string path)
        {
            bool successfulDeserialize = false;
            TModel deserializedModel = default(TModel);

            var errorMessage = "";
            bool isXmlSerializerError = false;
            bool errorWithStreamReader = false;

            if (!File.Exists(path))
            {
                errorMessage = string.Format("File does not exist for path: {0}", path);
                return new DeserializeResult<TModel>(successfulDeserialize, 
                                                       errorMessage, 
                                                       isXmlSerializerError, 
                                                       errorWithStreamReader, 
                                                       deserializedModel);
            }

            // The version is read before the main stream is opened, and the result is not used
            // further in this method.
            var version = GetFileVersion(path);

            try
            {
                // FileMode.Open is used with read-only access and a permissive share mode, so
                // read-only files and files held open by other processes can still be read.
                using (FileStream reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    try
                    {
                        XmlSerializer serializer = GetSerializer();
                        // A successful parse into a different type yields null through "as", which
                        // leaves successfulDeserialize false.
                        deserializedModel = serializer.Deserialize(reader) as TModel;
                        if (deserializedModel != null) successfulDeserialize = true;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.WriteToFile(
                                string.Format("Deserialize: Data Model Type is {0}. Path is {1}",
                                                typeof(TModel).Name,
                                                path),
                                    ex,
                                    ERROR_LOG_PATH,
                                    true,
                                    false);

                        // This catch covers serializer failures, yet it sets
                        // errorWithStreamReader. The outer catch, which covers stream opening,
                        // sets isXmlSerializerError. Callers reading these flags get the two
                        // meanings swapped relative to their names.
                        errorWithStreamReader = true;
                        errorMessage = ex.Message;
                        Trace.WriteLine(errorMessage);
                        Trace.WriteLine(ex.StackTrace);
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile(
                                string.Format("Deserialize: Data Model Type is {0}. Path is {1}",
                                                typeof(TModel).Name,
                                                path),
                                    ex,
                                    ERROR_LOG_PATH,
                                    true,
                                    false);

                isXmlSerializerError = true;
                errorMessage = ex.Message;
                Trace.WriteLine(errorMessage);
                Trace.WriteLine(ex.StackTrace);
            }
            return new DeserializeResult<TModel>(successfulDeserialize, 
                                                    errorMessage, 
                                                    isXmlSerializerError, 
                                                    errorWithStreamReader,
                                                    deserializedModel);
        }

        /// <summary>
        /// A single serializer per model type is built lazily and reused for every call.
        /// XmlSerializer.FromTypes does not cache generated assemblies, so building one per call
        /// would generate a new assembly each time.
        /// </summary>
        private static XmlSerializer _Serializer;
        private XmlSerializer GetSerializer()
        {
            if (_Serializer == null) _Serializer = XmlSerializer.FromTypes(new[] { typeof(TModel) })[0];
            return _Serializer;
        }

        /// <summary>
        /// Serializes the instance <paramref name="model" />used to serialize to file at path <paramref name="path"/>.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="model"></param>
        /// <returns>The result describing whether the serialization was succesful.</returns>
        public SerializeResult Serialize(string path, TModel model)
        {
            bool successfulSerialize = false;
            var errorMessage = "";
            bool isStreamWriterError = false;
            bool isXmlSerializerError = false;
            try
            {
                // StreamWriter writes to a temporary file first; the target file is replaced only
                // after serialization succeeds, so a serializer failure leaves it untouched.
                string tempPath = path + ".tmp";
                using (StreamWriter writer = new StreamWriter(tempPath))
                {
                    try
                    {
                        XmlSerializer serializer = GetSerializer();
                        serializer.Serialize(writer, model);
                        // Success is set only if Serialize returns without throwing. A failure
                        // while the writer flushes or closes is caught by the outer handler.
                        successfulSerialize = true;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.WriteToFile(
                                 string.Format("Serialize: Data Model Type is {0}. Path is {1}",
                                                typeof(TModel).Name,
                                                path),
                                    ex,
                                    ERROR_LOG_PATH,
                                    true,
                                    false);

                        isXmlSerializerError = true;
                        errorMessage = ex.Message;
                        Trace.WriteLine(errorMessage);
                        Trace.WriteLine(ex.StackTrace);
                    }
                }
                if (successfulSerialize)
                {
                    if (File.Exists(path)) File.Replace(tempPath, path, null);
                    else File.Move(tempPath, path);
                }
                else File.Delete(tempPath);
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile(
                                string.Format("Serialize: Data Model Type is {0}. Path is {1}",
                                                typeof(TModel).Name,
                                                path),
                                    ex,
                                    ERROR_LOG_PATH,
                                    true,
                                    false);

                successfulSerialize = false;
                isStreamWriterError = true;
                errorMessage = ex.Message;
                Trace.WriteLine(errorMessage);
                Trace.WriteLine(ex.StackTrace);
            }
            return new SerializeResult(successfulSerialize, 
                                                errorMessage, 
                                                isStreamWriterError,
                                                isXmlSerializerError);
        }
    }
}

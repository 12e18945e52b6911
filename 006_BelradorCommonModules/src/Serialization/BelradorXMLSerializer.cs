using Belrador.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace Belrador.Common.Modules.Serialization
{
    /// <summary>
    /// The new() and class constraints let the XmlSerializer create TPayload and let Deserialize
    /// use an as cast, which yields null on a type mismatch.
    /// </summary>
    public sealed class BelradorXMLSerializer<TPayload> : ISerializer<TPayload> where TPayload : class, new()
    {
        // NOTE: makes for a long line, but makes it impossible to accidentally change the file path without changing any actual code.
        private const string ERROR_LOG_PATH = "C:\\SmartLabs\\Data\\ErrorLogs\\BelradorXMLSerializerErrorLog.txt";

        /// <summary>
        /// Built lazily on first use and reused by every call on this instance.
        /// </summary>
        private XmlSerializer _Serializer = null;

        /// <summary>
        /// The method used to deserialize a previously serialized object from a file.
        /// If an IOException, SecurityException, or ArgumentException occurs while reading
        /// the file, DeserializeResult.WasStreamWriterError will be set to 'true'.
        /// If an InvalidOperationException occurs during deserialization of the
        /// data, DeserializeResult.WasXMLSerializerError will be set to 'true'.
        /// For either error, the DeserializeResult.ErrorMessage property will contain
        /// a descriptive message.
        /// </summary>
        /// <typeparam name="TPayload"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public DeserializeResult<TPayload> Deserialize(string path)
        {
            bool wasSuccessful = false;

            TPayload deserializedPayload = null;

            string errorMessage = "";
            bool wasStreamWriterError = false;
            bool wasXmlSerializerError = false;

            // A missing file returns a failure with neither error flag set, so callers can tell it
            // apart from read or parse errors.
            if (!File.Exists(path))
            {
                errorMessage = string.Format("File does not exist for path: {0}", path);
                return new DeserializeResult<TPayload>(wasSuccessful, errorMessage, wasStreamWriterError, wasXmlSerializerError, deserializedPayload);
            }

            // The version is read, but nothing here checks it, and WasVersionIncompatibleError is
            // never set.
            string fileVersion = GetFileVersion(path);
            try
            {
                // Exceptions from opening the file reach the outer catch and are reported as
                // stream errors; exceptions from parsing are caught by the inner catch and
                // reported as serializer errors.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        XmlSerializer mySerializer = GetSerializer();
                        deserializedPayload = mySerializer.Deserialize(fs) as TPayload;
                        // If the XML parses but yields no TPayload, the result has no success and
                        // no error flag.
                        if(deserializedPayload != null)
                            wasSuccessful = true;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.WriteToFile(string.Format("Deserialize: Payload Type is {0}. Path is {1}", typeof(TPayload).Name, path), ex, ERROR_LOG_PATH, true, false);

                        wasXmlSerializerError = true;
                        errorMessage = ex.Message;

                        Trace.WriteLine(errorMessage);
                        Trace.WriteLine(ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile(string.Format("Deserialize: Payload Type is {0}. Path is {1}", typeof(TPayload).Name, path), ex, ERROR_LOG_PATH, true, false);

                wasStreamWriterError = true;
                errorMessage = ex.Message;

                Trace.WriteLine(errorMessage);
                Trace.WriteLine(ex.StackTrace);
            }
            return new DeserializeResult<TPayload>(wasSuccessful, errorMessage, wasStreamWriterError, wasXmlSerializerError, deserializedPayload);
        }

        /// <summary>
        /// Returns the raw text between the first Version start tag and the first end tag, or null
        /// if the file is missing, blank, has no start tag or cannot be read.
        /// </summary>
        public string GetFileVersion(string path)
        {
            if (!File.Exists(path))
                return null;

            try
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    const string startTag = "<Version>";
                    const string endTag = "</Version>";

                    string fileContents = sr.ReadToEnd();

                    if (string.IsNullOrWhiteSpace(fileContents))
                        return null;

                    if (!fileContents.Contains(startTag))
                        return null;

                    int startTagLength = startTag.Length;

                    int start = fileContents.IndexOf(startTag) + startTagLength;
                    int end = fileContents.IndexOf(endTag);
                    // Abs keeps the length non-negative. For example, with the start tag at index
                    // 10 the content begins at 19; an end tag at 24 gives a length of 5.
                    int length = Math.Abs(start - end);

                    string retVersion = fileContents.Substring(start, length);
                    return retVersion;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile(string.Format("GetFileVersion: Payload Type is {0}. Path is {1}", typeof(TPayload).Name, path), ex, ERROR_LOG_PATH, true, false);
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// The method used to serialize an object of the specified class type.
        /// If an IOException, SecurityException, or ArgumentException occurs while writing
        /// the file, SerializeResult.WasStreamWriterError will be set to 'true'.
        /// If an InvalidOperationException occurs during serialization of the
        /// provided data, SerializeResult.WasXMLSerializerError will be set to 'true'.
        /// For either error, the SerializeResult.ErrorMessage property will contain
        /// a descriptive message.
        /// </summary>
        /// <typeparam name="TPayload"></typeparam>
        /// <param name="path"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        public SerializeResult Serialize(string path, TPayload payload)
        {
            bool wasSuccessful = false;

            string errorMessage = "";
            bool wasStreamWriterError = false;
            bool wasXmlSerializerError = false;

            try
            {
                // The StreamWriter creates or overwrites the file, so a failed serialization can
                // leave a truncated file behind.
                using (StreamWriter sw = new StreamWriter(path))
                {
                    try
                    {
                        XmlSerializer mySerializer = GetSerializer();
                        mySerializer.Serialize(sw, payload);
                        // Set only after Serialize returns without throwing.
                        wasSuccessful = true;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.WriteToFile(string.Format("Serialize: Payload Type is {0}. Path is {1}", typeof(TPayload).Name, path), ex, ERROR_LOG_PATH, true, false);

                        wasXmlSerializerError = true;
                        errorMessage = ex.Message;

                        Trace.WriteLine(errorMessage);
                        Trace.WriteLine(ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile(string.Format("Serialize: Payload Type is {0}. Path is {1}", typeof(TPayload).Name, path), ex, ERROR_LOG_PATH, true, false);

                wasStreamWriterError = true;
                errorMessage = ex.Message;

                Trace.WriteLine(errorMessage);
                Trace.WriteLine(ex.StackTrace);
            }
            return new SerializeResult(wasSuccessful, errorMessage, wasStreamWriterError, wasXmlSerializerError);
        }

        private XmlSerializer GetSerializer()
        {
            if (_Serializer == null)
                _Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TPayload) })[0];
            return _Serializer;
        }
    }
}

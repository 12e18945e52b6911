/*
 * Result objects that the serializer hands back instead of throwing: the shared base records
 * whether the call succeeded, the error text and whether a stream or XML step failed, and the
 * deserialize variant also carries the object read from the file.
 */
namespace Belrador.Common.Modules.Serialization
{
    /// <summary>
    /// DeserializedPayload is null whenever reading or deserializing failed, so callers should
    /// check WasSuccessful before using it.
    /// </summary>
    public sealed class DeserializeResult<TPayload> : SerializationResultBase where TPayload : class
    {
        public DeserializeResult(bool wasSuccessful, string errorMessage, bool wasStreamWriterError, bool wasXmlSerializerError, TPayload deserializedPayload)
            : base(wasSuccessful, errorMessage, wasStreamWriterError, wasXmlSerializerError)
        {
            DeserializedPayload = deserializedPayload;
        }

        public TPayload DeserializedPayload { get; private set; }
    }

    public abstract class SerializationResultBase
    {
        /// <summary>
        /// The setters are private and are only assigned here, so a result never changes after it
        /// is built.
        /// </summary>
        public SerializationResultBase(bool wasSuccessful, string errorMessage, bool wasStreamWriterError, bool wasXmlSerializerError)
        {
            WasSuccessful = wasSuccessful;
            ErrorMessage = errorMessage;
            WasStreamWriterError = wasStreamWriterError;
            WasXmlSerializerError = wasXmlSerializerError;
        }

        public string ErrorMessage { get; private set; }
        public bool WasStreamWriterError { get; private set; }
        public bool WasSuccessful { get; private set; }
        public bool WasVersionIncompatibleError { get; private set; }
        public bool WasXmlSerializerError { get; private set; }
    }

    /// <summary>
    /// A write produces no object, so this type adds nothing to the base fields.
    /// </summary>
    public sealed class SerializeResult : SerializationResultBase
    {
        public SerializeResult(bool wasSuccessful, string errorMessage, bool wasStreamWriterError, bool wasXmlSerializerError)
            : base(wasSuccessful, errorMessage, wasStreamWriterError, wasXmlSerializerError) { }
    }
}

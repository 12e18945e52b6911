/*
 * Holds the outcome of reading a file into a TModel. It carries the success flag, the error
 * message and the error-source flags from the base result, plus the model, which is set once in
 * the constructor and is read-only afterward.
 */
using System.Xml.Serialization;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Utils.FileBackUp;
using Belrador.Logging;

namespace Belrador.MVVM.Utils.Serialization
{
    public sealed class DeserializeResult<TModel> : SerializationResultBase
        where TModel : class
    {
        public DeserializeResult(bool wasSuccessful, string errorMessage, bool wasStreamWriterError, bool wasXmlSerializerError, TModel deserializedModel) : base(wasSuccessful, errorMessage, wasStreamWriterError, wasXmlSerializerError)
        {
            DeserializedModel = deserializedModel;
        }

        public TModel DeserializedModel { get; private set; }
    }
}

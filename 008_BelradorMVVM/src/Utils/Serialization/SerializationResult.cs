/*
 * Holds the outcome of a serialization run: a success flag, an error message and flags for the
 * failing stage. All these are set once by the constructor and are read-only afterwards.
 * SerializeResult adds nothing to its base.
 */
namespace Belrador.MVVM.Utils.Serialization
{
    public abstract class SerializationResultBase
    {
        /// <summary>
        /// A failed run may carry both error flags false when the failure was found before any
        /// stream was opened.
        /// </summary>
        public SerializationResultBase(bool wasSuccessful,
                                            string errorMessage,
                                            bool wasStreamWriterError,
                                            bool wasXmlSerializerError)
        {
            WasSuccessful = wasSuccessful;

            ErrorMessage = errorMessage;

            WasStreamWriterError = wasStreamWriterError;

            WasXmlSerializerError = wasXmlSerializerError;
        }

        public bool WasVersionIncompatibleError { get; private set; }

        public bool WasSuccessful { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool WasStreamWriterError { get; private set; }

        public bool WasXmlSerializerError { get; private set; }
    }

    public sealed class SerializeResult : SerializationResultBase
    {
        public SerializeResult(bool wasSuccessful,
                                      string errorMessage,
                                      bool wasStreamWriterError,
                                      bool wasXmlSerializerError)
                        : base(wasSuccessful, errorMessage, wasStreamWriterError, wasXmlSerializerError)
        {
        }
    }
}

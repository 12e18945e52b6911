/*
 * Exception type signalling a stall. It carries only a message and an optional inner exception,
 * and it can be serialized through the protected SerializationInfo constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Belrador.Instruments.AutoSamplers.E7650.Exceptions
{
    [Serializable]
    public class StallException : Exception
    {
        public StallException() { }
        public StallException(string message): base(message) { }
        public StallException(string message, Exception inner) : base(message, inner) { }
        protected StallException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}

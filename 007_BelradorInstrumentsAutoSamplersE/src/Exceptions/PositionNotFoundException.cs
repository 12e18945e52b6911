/*
 * Exception type for a named position that cannot be found, with the standard message and
 * inner-exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Belrador.Instruments.AutoSamplers.E7650.Exceptions
{
    [Serializable]
    public class PositionNotFoundException : Exception
    {
        public PositionNotFoundException() { }

        public PositionNotFoundException(string message) : base(message) { }

        public PositionNotFoundException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Together with [Serializable], this constructor lets the exception be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected PositionNotFoundException(
            SerializationInfo info, StreamingContext context) 
            : base(info, context) { }
    }
}

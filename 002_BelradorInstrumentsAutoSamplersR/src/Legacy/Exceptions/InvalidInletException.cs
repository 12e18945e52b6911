/*
 * Defines an exception type for invalid inlets. It adds no fields of its own and offers the
 * standard set of exception constructors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Belrador.Instruments.AutoSamplers.Rotary.Legacy.Exceptions
{
    [SuppressMessage("ReSharper", "UnusedType.Global")]
    [Serializable]
    public class InvalidInletException : Exception
    {
        #region

        public InvalidInletException()
        {
        }

        public InvalidInletException(string message) : base(message)
        {
        }

        public InvalidInletException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// This constructor is used when a serialized instance is rebuilt, which goes with the
        /// [Serializable] attribute.
        /// </summary>
        protected InvalidInletException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}

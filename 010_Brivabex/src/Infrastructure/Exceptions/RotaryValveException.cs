using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Brivabex.Infrastructure.Exceptions
{
    /// <summary>
    /// Used for Brivabex Rotary Valve Commands
    /// This is the base of All Rotary Valve Exceptions
    /// can be used with catch clauses to validate our own exceptions
    /// from .Net exceptions.
    /// </summary>
    [Serializable]
    public class RotaryValveException : Exception
    {
        /// <summary>
        /// Standard exception constructor set. The protected serialization constructor is what
        /// [Serializable] needs for the exception to round-trip.
        /// </summary>
        public RotaryValveException() { }
        public RotaryValveException(string message) : base(message) { }
        public RotaryValveException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Required for deserialization; keep it if the class stays [Serializable].
        /// </summary>
        protected RotaryValveException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}

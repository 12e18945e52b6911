/*
 * Exception type for a move whose target position is not reached. It adds no state, only the
 * standard constructors, including the protected one that restores it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace Belrador.Instruments.AutoSamplers.E7650.Exceptions
{
    [Serializable]
    public class PositionNotReachedException : Exception
    {
        public PositionNotReachedException() { }
        public PositionNotReachedException(string message) : base(message) { }
        public PositionNotReachedException(string message, Exception inner) : base(message, inner) { }
        protected PositionNotReachedException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }

    }
}

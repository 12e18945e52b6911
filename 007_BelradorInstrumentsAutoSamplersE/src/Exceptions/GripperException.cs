/*
 * Dedicated exception type for gripper failures, so handlers can catch it apart from other errors;
 * it adds no members beyond the standard constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Belrador.Instruments.AutoSamplers.E7650.Exceptions
{
    [Serializable]
    public class GripperException : Exception
    {
        public GripperException() { }
        public GripperException(string message) : base(message) { }
        public GripperException(string message, Exception inner) : base(message, inner) { }
        protected GripperException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}

/*
 * Exception type carrying only a message and an optional inner exception; it adds no data of its
 * own to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Braravex.Exceptions {

    /// <summary>
    /// 
    /// Exception raised if a Resource wasn't found
    /// 
    /// </summary>

    public class ResourceNotFoundException : Exception
    {
        public ResourceNotFoundException() { }

        public ResourceNotFoundException(string message) : base(message) { }

        public ResourceNotFoundException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Serialization constructor, used when the exception is rebuilt from SerializationInfo.
        /// </summary>
        protected ResourceNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

}

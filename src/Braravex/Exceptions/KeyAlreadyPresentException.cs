/*
 * Exception type with the usual constructors (none, a message, or a message with an inner
 * exception) and no members of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Braravex.Exceptions {
    public class KeyAlreadyPresentException : Exception {

        public KeyAlreadyPresentException() { }

        public KeyAlreadyPresentException(string message) : base(message) { }

        public KeyAlreadyPresentException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Used by runtime serialization to rebuild the exception.
        /// </summary>
        protected KeyAlreadyPresentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

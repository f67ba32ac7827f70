using System;
using System.Runtime.Serialization;
using System.Security;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
	/// The exception that is thrown when a response format is not supported.
    /// </summary>
    [Serializable]
    public class NotSupportedResponseFormatException : PublicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedResponseFormatException"/> class.
        /// </summary>
        public NotSupportedResponseFormatException() : base()
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedResponseFormatException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        public NotSupportedResponseFormatException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedResponseFormatException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public NotSupportedResponseFormatException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedResponseFormatException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SecuritySafeCritical]
        protected NotSupportedResponseFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }
    }
}

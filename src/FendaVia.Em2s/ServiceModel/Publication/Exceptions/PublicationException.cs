using System;
using System.Runtime.Serialization;
using System.Security;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// The base of the exceptions thrown while a publication request is answered.
    /// </summary>
    [Serializable]
    public class PublicationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublicationException"/> class.
        /// </summary>
        public PublicationException() : base()
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublicationException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        public PublicationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublicationException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public PublicationException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublicationException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SecuritySafeCritical]
#pragma warning disable SYSLIB0051 // Type or member is obsolete
        protected PublicationException(SerializationInfo info, StreamingContext context) : base(info, context)
#pragma warning restore SYSLIB0051
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }
    }
}

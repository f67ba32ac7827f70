using System;
using System.Runtime.Serialization;
using System.Security;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
	/// The exception that is thrown when a data source is not found.
    /// </summary>
    [Serializable]
    public class DataSourceNotFoundException : PublicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceNotFoundException"/> class.
        /// </summary>
        public DataSourceNotFoundException() : base()
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        public DataSourceNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public DataSourceNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceNotFoundException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SecuritySafeCritical]
        protected DataSourceNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }
    }
}

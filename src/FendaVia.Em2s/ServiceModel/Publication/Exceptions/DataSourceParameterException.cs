using System;
using System.Runtime.Serialization;
using System.Security;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
	/// The exception that is thrown when a data source parameter is not found.
    /// </summary>
    [Serializable]
    public class DataSourceParameterException : PublicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceParameterException"/> class.
        /// </summary>
        public DataSourceParameterException() : base()
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceParameterException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        public DataSourceParameterException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceParameterException"/> class.
        /// </summary>
        /// <param name="message">Message for the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public DataSourceParameterException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceParameterException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SecuritySafeCritical]
        protected DataSourceParameterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // NOTE: Do not delete this constructor that's needed for serialization
        }
    }
}

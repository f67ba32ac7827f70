/*
 * A publication exception with the standard set of exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    [Serializable]
    public class UriNotMatchException : PublicationException
    {
        public UriNotMatchException()
        {
        }

        public UriNotMatchException(string message)
            : base(message)
        {
        }

        public UriNotMatchException(string message, Exception inner)
            : base(message, inner)
        {
        }

    #pragma warning disable CS0618 // Type or member is obsolete
        [System.Security.SecuritySafeCritical]
        protected UriNotMatchException(SerializationInfo info, StreamingContext context)
            : base(info, context)
    #pragma warning restore CS0618 // Type or member is obsolete
        {
        }
    }
}

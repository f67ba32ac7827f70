/*
 * A registry of named response formats, each tying a MIME type to a serializer. The constructor is
 * private, so every instance goes through Register, which stores it in a static dictionary that
 * ignores case. TryFrom looks a format up by name. A json format is registered while the type
 * initializes and is exposed through Json.
 */
using System;
using System.Collections.Generic;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class ResponseFormat
    {
        /// <summary>
        /// Must be declared before json, because static initializers run in textual order and
        /// Register writes to this dictionary. Keys ignore case, so "JSON" and "json" are the same
        /// name.
        /// </summary>
        private static readonly IDictionary<string, ResponseFormat> registered = 
            new Dictionary<string, ResponseFormat>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Registered during type initialization, so the name json is taken before any caller can
        /// use Register.
        /// </summary>
        private static readonly ResponseFormat json = Register(
            "json",
            MimeTypes.Json,
            JsonResponseFormatSerializer.Instance
        );

        private readonly string name;
        private readonly MimeType mimeType;
        private readonly IResponseFormatSerializer serializer;
        
        private ResponseFormat(
            string name,
            MimeType mimeType,
            IResponseFormatSerializer serializer)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
            ValidationHelper.IsNotNull(mimeType, nameof(mimeType));
            ValidationHelper.IsNotNull(serializer, nameof(serializer));

            this.name = name;
            this.mimeType = mimeType;
            this.serializer = serializer;
        }

        public static ResponseFormat Json
        {
            get { return json; }
        }

        public string Name
        {
            get { return name; }
        }

        public MimeType MimeType
        {
            get { return mimeType; }
        }

        public IResponseFormatSerializer Serializer
        {
            get { return serializer; }
        }

        public static ResponseFormat Register(
            string name,
            MimeType mimeType,
            IResponseFormatSerializer serializer)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
            ValidationHelper.IsNotNull(mimeType, nameof(mimeType));
            ValidationHelper.IsNotNull(serializer, nameof(serializer));

            // A repeated name, in any casing, is rejected with an ArgumentException rather than
            // replacing the existing format.
            if (registered.ContainsKey(name))
            {
                throw new ArgumentException(
                    StringHelper.FormatCurrentUICulture(
                        PublicationResources.ResponseFormatAlreadyRegistered,
                        name), 
                    nameof(name));
            }

            var responseFormat = new ResponseFormat(name, mimeType, serializer);
            registered.Add(name, responseFormat);

            return responseFormat;
        }

        /// <summary>
        /// Returns null for an unregistered name instead of throwing; the name itself is still
        /// validated first.
        /// </summary>
        public static ResponseFormat TryFrom(string name)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));

            ResponseFormat responseFormat;
            if (registered.TryGetValue(name, out responseFormat))
            {
                return responseFormat;
            }

            return null;
        }
    }
}

using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents a serializer that converts <see cref="JToken" /> objects into <b>JSON</b> objects.
    /// </summary>
    public sealed class JsonResponseFormatSerializer : IResponseFormatSerializer
    {
        static readonly JsonResponseFormatSerializer instance = new JsonResponseFormatSerializer();
        /// <summary>
        /// One serializer with default settings is shared by every call.
        /// </summary>
        static readonly JsonSerializer serializer = new JsonSerializer();

        JsonResponseFormatSerializer()
        {
            // NOTE: Prevents external instantiation
        }

        /// <summary>
        /// Gets the unique instance of the serializer.
        /// </summary>
        /// <value>The unique instance of the serializer.</value>
        public static JsonResponseFormatSerializer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Serializes the specified JSON.NET token to the specified output.
        /// </summary>
        /// <param name="token">The specified JSON.NET token.</param>
        /// <param name="output">The specified output.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="token" /> is <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="output" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public void Serialize(JToken token, Stream output)
        {
            ValidationHelper.IsNotNull(token, "token");
            ValidationHelper.IsNotNull(output, "output");

            // Writes UTF-8 with no byte order mark through a 1024-character buffer. leaveOpen is
            // true, so disposing the writer flushes it but leaves the caller's stream open.
            using (var writer = new StreamWriter(output, new UTF8Encoding(false), 1024, true))
            {
                serializer.Serialize(writer, token);
            }
        }
    }
}

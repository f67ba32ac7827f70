using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the type for "endpoint link property" in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public sealed class EndpointLinkPropertyTypeDescription : PropertyTypeDescription
    {
        readonly IPropertyValue<object> identifierValue;
        readonly string endpointPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointLinkPropertyTypeDescription"/> class with the specified endpoint path
        /// and value of the identifier.
        /// </summary>
        /// <param name="identifierValue">The specified value of the identifier.</param>
        /// <param name="endpointPath">The specified endpoint path.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="identifierValue" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="endpointPath" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public EndpointLinkPropertyTypeDescription(IPropertyValue<object> identifierValue, string endpointPath)
        {
            // endpointPath must also be non-blank, which is stricter than the documented null
            // check.
            ValidationHelper.IsNotNull(identifierValue, "identifierValue");
            ValidationHelper.IsNotNullOrWhiteSpace(endpointPath, "endpointPath");

            this.identifierValue = identifierValue;
            // The trailing slash lets the identifier be appended as its own segment.
            this.endpointPath = UriHelper.AddEndSlashIfNeed(endpointPath);
        }

        /// <summary>
        /// Gets the JSON value representation of the current property value from the specified object.
        /// </summary>
        /// <param name="object">A referente to the object.</param>
        /// <param name="context">The context for the publication request.</param>
        /// <returns>A <see langword="JSON.NET"/> token with the projected representation of the object.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="object" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="context" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        /// <exception cref="PublicationException">The JSON value representation cannot be projected.</exception>
        public override JToken GetValue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, "object");
            ValidationHelper.IsNotNull(context, "context");

            object value = identifierValue.GetValue(@object, context);

            // A null identifier yields a null property and no link.
            if (value is null)
            {
                return null;
            }
            else
            {
                // The identifier is formatted with the invariant culture so links do not vary with
                // the request culture; for example, 2.5 stays "2.5", never "2,5". The path is
                // resolved by the context first, then the identifier is appended.
                return new JValue(FendaVia.Em2s.UriHelper.AppendSegment(context.ResolveEndpointPath(endpointPath), Convert.ToString(value, CultureInfo.InvariantCulture)).ToString());
            }
        }

        /// <summary>
        /// Accepts the specified visitor to visit the current element.
        /// </summary>
        /// <param name="visitor">The specified visitor.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="visitor" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public override TResult Accept<TResult>(IPropertyTypeDescriptionVisitor<TResult> visitor)
        {
            ValidationHelper.IsNotNull(visitor, "visitor");

            return visitor.Visit(this);
        }
    }
}

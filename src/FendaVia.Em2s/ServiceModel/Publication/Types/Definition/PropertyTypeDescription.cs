using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the type of a property in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    public abstract class PropertyTypeDescription
    {
        /// <summary>
        /// Gets the JSON value representation of the current property value from the specified object.
        /// </summary>
        /// <param name="object">A reference to the object.</param>
        /// <param name="context">The context for the publication request.</param>
        /// <returns>A <see langword="JSON.NET"/> token with the projected representation of the object.</returns>
        public abstract JToken GetValue(object @object, IPublicationRequestContext context);

        /// <summary>
        /// Accepts the specified visitor to visit the current element.
        /// </summary>
        /// <param name="visitor">The specified visitor.</param>
        public abstract TResult Accept<TResult>(IPropertyTypeDescriptionVisitor<TResult> visitor);
    }
}

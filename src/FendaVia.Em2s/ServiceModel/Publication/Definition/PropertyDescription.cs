using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents a property of a type in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public sealed class PropertyDescription
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescription"/> class with the specified name, type
        /// and options.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="options">The options.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="name" />, <paramref name="type" /> or <paramref name="options" /> is <c>null</c>.
        /// </exception>
        public PropertyDescription(string name, PropertyTypeDescription type, PropertyOptions options)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
            ValidationHelper.IsNotNull(type, nameof(type));
            ValidationHelper.IsNotNull(options, nameof(options));

            Name = name;
            Type = type;
            Description = options.Description;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public PropertyTypeDescription Type { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public LocalizableString Description { get; }

        /// <summary>
        /// Gets the JSON value representation of this property of the specified object.
        /// </summary>
        /// <param name="object">A reference to the object.</param>
        /// <param name="context">The context for the publication request.</param>
        /// <exception cref="ArgumentNullException"><paramref name="object" /> or <paramref name="context" /> is <c>null</c>.</exception>
        public JToken GetValue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, nameof(@object));
            ValidationHelper.IsNotNull(context, nameof(context));

            return Type.GetValue(@object, context);
        }
    }
}

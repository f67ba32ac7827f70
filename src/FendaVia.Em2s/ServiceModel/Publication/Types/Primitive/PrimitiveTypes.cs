using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the primitive types in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    public static class PrimitiveTypes
    {
        /// <summary>
        /// Must be declared before the descriptions below. Static field initializers run in textual
        /// order, and each description's base constructor receives this array.
        /// </summary>
        static readonly PropertyDescription[] NoProperties = Array.Empty<PropertyDescription>();
        /// <summary>
        /// Must also precede the descriptions, whose constructors add themselves here. It is
        /// written only during static initialization and only read afterwards.
        /// </summary>
        static readonly IDictionary<Type, TypeDescription> types = new Dictionary<Type, TypeDescription>();
        /// <summary>
        /// Each construction registers its .NET type, so a second description for the same type
        /// would throw from Dictionary.Add.
        /// </summary>
        static readonly TypeDescription dateTime = new PrimitiveTypeDescription(typeof(DateTime), typeof(DateTime).Name);
        static readonly TypeDescription @decimal = new PrimitiveTypeDescription(typeof(decimal), typeof(decimal).Name);
        static readonly TypeDescription @double = new PrimitiveTypeDescription(typeof(double), typeof(double).Name);
        static readonly TypeDescription int32 = new PrimitiveTypeDescription(typeof(int), typeof(int).Name);
        static readonly TypeDescription @string = new PrimitiveTypeDescription(typeof(string), typeof(string).Name);
        static readonly TypeDescription @bool = new PrimitiveTypeDescription(typeof(bool), typeof(bool).Name);

        /// <summary>
        /// Runs after all field initializers, so String is already set. Guid and TimeSpan are
        /// published as the string primitive.
        /// </summary>
        static PrimitiveTypes()
        {
            types.Add(typeof(Guid), String);
            types.Add(typeof(TimeSpan), String);
        }

        /// <summary>
        /// Gets the date and time type.
        /// </summary>
        /// <value>The date and time type.</value>
        public static TypeDescription DateTime
        {
            get { return dateTime; }
        }

        /// <summary>
        /// Gets the decimal type.
        /// </summary>
        /// <value>The decimal type.</value>
        public static TypeDescription Decimal
        {
            get { return @decimal; }
        }

        /// <summary>
        /// Gets the double type.
        /// </summary>
        /// <value>The double type.</value>
        public static TypeDescription Double
        {
            get { return @double; }
        }

        /// <summary>
        /// Gets the 32 bit integer type.
        /// </summary>
        /// <value>The 32 bit integer type.</value>
        public static TypeDescription Int32
        {
            get { return int32; }
        }

        /// <summary>
        /// Gets the string type.
        /// </summary>
        /// <value>The string type.</value>
        public static TypeDescription String
        {
            get { return @string; }
        }

        /// <summary>
        /// Gets the boolean type.
        /// </summary>
        /// <value>The boolean type.</value>
        public static TypeDescription Boolean
        {
            get { return @bool; }
        }

        /// <summary>
        /// Gets the primitive type with respect to the specified .NET type.
        /// </summary>
        /// <param name="type">The specified .NET type.</param>
        /// <returns>The primitive type or a <b>null</b> reference (<b>Nothing</b> in Visual Basic) if the primitive type corresponding to the specified .NET type is not found.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="type" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        public static TypeDescription Get(Type type)
        {
            ValidationHelper.IsNotNull(type, "type");

            // An unregistered type gives null, not an exception. Lookup is by exact type, so a
            // nullable such as int? does not match int.
            types.TryGetValue(type, out TypeDescription typeDescription);

            return typeDescription;
        }

        /// <summary>
        /// Represents a primitive type.
        /// </summary>
        private sealed class PrimitiveTypeDescription : TypeDescription
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="PrimitiveTypeDescription"/> class with the name of the hypermedia definition language (HDL) type and the corresponding .NET type and relationship.
            /// </summary>
            /// <param name="type">The specified .NET type.</param>
            /// <param name="name">Name of the HDL type.</param>
            /// <exception cref="ArgumentNullException"><paramref name="name" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
            public PrimitiveTypeDescription(Type type, string name) : base(name, NoProperties, new TypeOptions())
            {
                ValidationHelper.IsNotNullOrWhiteSpace(name, "name");

                PrimitiveTypes.types.Add(type, this);
            }

            /// <summary>
            /// Gets a value indicating whether this instance is a primitive type.
            /// </summary>
            /// <value><see langword="true" /> if this instance is a primitive type; otherwise, <see langword="false" />.</value>
            public override bool IsPrimitive
            {
                get { return true; }
            }

            /// <summary>
            /// Gets the JSON.NET token representation of the specified object.
            /// </summary>
            /// <param name="object">A reference to the object.</param>
            /// <param name="context">The context for the publication request.</param>
            /// <returns>A <see langword="JSON.NET"/> token with the projected representation of the object.</returns>
            public override JToken Project(object @object, IPublicationRequestContext context)
            {
                // Wraps the value as is; a null object yields a JSON null value.
                return new JValue(@object);
            }
        }
    }
}

using System;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the type for "simple property" in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public sealed class SimplePropertyTypeDescription : PropertyTypeDescription
    {
        readonly IPropertyValue<object> value;
        readonly TypeDescriptionBase type;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimplePropertyTypeDescription"/> class with the specified property value
        /// and type.
        /// </summary>
        /// <param name="value">The specified property value.</param>
        /// <param name="type">The type.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="value" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="type" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public SimplePropertyTypeDescription(IPropertyValue<object> value, TypeDescriptionBase type)
        {
            ValidationHelper.IsNotNull(value, "value");
            ValidationHelper.IsNotNull(type, "type");

            this.value = value;
            this.type = type;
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

            object obj = value.GetValue(@object, context);

            if (obj is null)
            {
                return JValue.CreateNull();
            }
            else
            {
                return type.Project(obj, context);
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

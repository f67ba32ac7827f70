using System;
using System.Collections;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the type for "collection property"  in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public sealed class CollectionPropertyTypeDescription : PropertyTypeDescription
    {
        readonly IPropertyValue<IEnumerable> value;
        /// <summary>
        /// The element type is a TypeDescription; enumerations, which are TypeDescriptionBase,
        /// cannot be used here.
        /// </summary>
        readonly TypeDescription elementType;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionPropertyTypeDescription"/> class with the specified property value
        /// and element type.
        /// </summary>
        /// <param name="value">The specified property value.</param>
        /// <param name="elementType">The element type.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="value" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="elementType" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public CollectionPropertyTypeDescription(IPropertyValue<IEnumerable> value, TypeDescription elementType)
        {
            ValidationHelper.IsNotNull(value, "value");
            ValidationHelper.IsNotNull(elementType, "elementType");

            this.value = value;
            this.elementType = elementType;
        }

        /// <summary>
        /// Gets the element type.
        /// </summary>
        /// <value>The element type.</value>
        public TypeDescription ElementType
        {
            get { return elementType; }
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

            // An empty sequence gives an empty array, never null. Each item, null included, is
            // passed to elementType as is.
            IEnumerable items = value.GetValue(@object, context);
            var array = new JArray();

            foreach (object item in items)
            {
                // The array keeps the order of the source sequence.
                array.Add(elementType.Project(item, context));
            }

            return array;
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

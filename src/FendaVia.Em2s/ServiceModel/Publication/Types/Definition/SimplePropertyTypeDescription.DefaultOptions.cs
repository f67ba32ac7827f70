using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the type for "simple property" in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public sealed partial class SimplePropertyTypeDescription
    {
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
            : this(value, type, new SimplePropertyTypeDescriptionOptions())
        {
        }
    }
}

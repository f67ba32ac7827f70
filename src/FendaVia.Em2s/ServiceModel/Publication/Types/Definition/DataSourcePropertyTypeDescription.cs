using System;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the type for "data source property" in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public sealed class DataSourcePropertyTypeDescription : PropertyTypeDescription
    {
        readonly DataSourceDescription dataSource;
        /// <summary>
        /// Describes the data source object itself, not the items it returns.
        /// </summary>
        readonly TypeDescriptionBase type;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourcePropertyTypeDescription"/> class with the specified
        /// data source and the type of the object of the data source.
        /// </summary>
        /// <param name="dataSource">The specified data source.</param>
        /// <param name="type">The type of the object of the data source.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="dataSource" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="type" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public DataSourcePropertyTypeDescription(DataSourceDescription dataSource, TypeDescriptionBase type)
        {
            ValidationHelper.IsNotNull(dataSource, "dataSource");
            ValidationHelper.IsNotNull(type, "type");

            this.dataSource = dataSource;
            this.type = type;
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public DataSourceDescription DataSource
        {
            get { return dataSource; }
        }

        /// <summary>
        /// The type of the object of the data source.
        /// </summary>
        /// <value>The type of the object of the data source.</value>
        public TypeDescriptionBase Type
        {
            get { return type; }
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

            // A missing data source makes the property null instead of failing.
            IDataSource dataSource = this.dataSource.Get(@object, context);

            if (dataSource is null)
            {
                return null;
            }

            // The projection must be a JSON object; any other token kind fails this cast.
            var value = (JObject)type.Project(dataSource, context);
            // href is placed first and addresses the data source below the current resource. For
            // example, context URI "orders/5/" and name "lines" give "orders/5/lines/", which
            // depends on the context URI ending with a slash.
            value.AddFirst(new JProperty("href", context.Uri + DataSource.Name + "/"));

            return value;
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

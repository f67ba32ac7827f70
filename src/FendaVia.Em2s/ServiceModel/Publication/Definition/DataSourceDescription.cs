using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the description for a data source in OpenSystem2.0 Hypermedia Definition Language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public sealed class DataSourceDescription
    {
        readonly string name;
        readonly IPropertyValue<IDataSource> value;
        readonly TypeDescriptionBase elementType;
        readonly LocalizableString summary;
        readonly string operationName;
        readonly ReadOnlyCollection<DataSourceParameterDescription> parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceDescription"/> class with the specified name, value
        /// element type and options.
        /// </summary>
        /// <param name="name">The specified name.</param>
        /// <param name="value">The specified value.</param>
        /// <param name="elementType">The element type.</param>
        /// <param name="options">The options.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="name" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="value" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="elementType" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="options" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public DataSourceDescription(string name, IPropertyValue<IDataSource> value, TypeDescriptionBase elementType, DataSourceOptions options)
        {
            // Summary and operation name are read from options once here, so later edits to those
            // option properties do not reach this description.
            ValidationHelper.IsNotNull(name, "name");
            ValidationHelper.IsNotNull(value, "value");
            ValidationHelper.IsNotNull(elementType, "elementType");
            ValidationHelper.IsNotNull(options, "options");

            this.name = name;
            this.value = value;
            this.elementType = elementType;
            this.summary = options.Summary;
            this.operationName = options.OperationName;
            this.parameters = options.Parameters.ToReadOnlyCollection();
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the element type.
        /// </summary>
        /// <value>The element type.</value>
        public TypeDescriptionBase ElementType
        {
            get { return elementType; }
        }

        /// <summary>
        /// Gets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public LocalizableString Summary
        {
            get { return summary; }
        }

        /// <summary>
        /// May be null or blank. The endpoint's data source finder then derives a name from the
        /// endpoint and the property.
        /// </summary>
        internal string OperationName
        {
            get { return operationName; }
        }

        /// <summary>
        /// These are the parameters declared through the options. GetDataAsync checks the required
        /// ones against the request parameters.
        /// </summary>
        public ReadOnlyCollection<DataSourceParameterDescription> Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Gets the data source of the specified object.
        /// </summary>
        /// <param name="object">A reference to the object.</param>
        /// <param name="context">The context for the publication request.</param>
        /// <returns>
        /// The data source of the specified object.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="object" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="context" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public IDataSource Get(object @object, IPublicationRequestContext context)
        {
            // The result of the property value is returned with no null check.
            // DataSourcePropertyTypeDescription relies on this to turn a missing source into a
            // null property.
            ValidationHelper.IsNotNull(@object, "object");
            ValidationHelper.IsNotNull(context, "context");

            return value.GetValue(@object, context);
        }

        /// <summary>
        /// Asynchronously gets the collection of data from the data source for the specified object.
        /// </summary>
        /// <param name="object">A reference to the object.</param>
        /// <param name="context">The context for the publication request.</param>
        /// <param name="cancellationToken">A token used in order to this operation can be canceled.</param>
        /// <returns>
        /// A task that represents the asynchronous operation. The task result contains the collection of data from
        /// the data source for the specified object.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="object" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="context" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        /// <exception cref="DataSourceNotFoundException">The data source is not found.</exception>
        public async Task<JArray> GetDataAsync(object @object, IPublicationRequestContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            ValidationHelper.IsNotNull(@object, "object");
            ValidationHelper.IsNotNull(context, "context");

            // Required parameters are checked before the data source is resolved, so a missing one
            // fails before any data is read. Only presence is tested; any supplied value passes.
            foreach (DataSourceParameterDescription parameter in Parameters.Where(parameter => parameter.IsRequired))
            {
                if (context.Parameters[parameter.Name] is null)
                {
                    throw new DataSourceParameterException(StringHelper.FormatCurrentUICulture((PublicationUIResources.DataSourceParamaterMissing), parameter.Name));
                }
            }

            IDataSource dataSource = value.GetValue(@object, context);

            // A missing source is an error here. DataSourcePropertyTypeDescription instead turns
            // it into a null property.
            if (dataSource is null)
            {
                throw new DataSourceNotFoundException(StringHelper.FormatCurrentUICulture(PublicationResources.DataSourceNotFound, Name, @object));
            }

            IEnumerable enumerable = await dataSource.GetDataAsync(context, cancellationToken).ConfigureAwait(false);

            // A null sequence from the source gives a null result, not an empty array. An empty
            // sequence gives an empty array.
            if (enumerable is null)
            {
                return null;
            }

            var array = new JArray();

            foreach (object item in enumerable)
            {
                // Null items are kept as JSON nulls so positions match the source sequence.
                // elementType never receives null.
                if (item is null)
                {
                    array.Add(null);
                }
                else
                {
                    array.Add(elementType.Project(item, context));
                }
            }

            return array;
        }
    }
}

using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the description of an identifiable data source in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public sealed class IdentifiableDataSource : IEndpointDescription
    {
        /// <summary>
        /// The identifier is read from the request parameters under this name and passed to the
        /// data source to load one object.
        /// </summary>
        readonly string identifierName;
        readonly IIdentifiableDataSource dataSource;
        readonly IPropertyValue<object> identifierValue;
        readonly LocalizableString summary;
        readonly LocalizableString description;
        readonly LocalizableString identifierDescription;
        /// <summary>
        /// Not readonly, because EndpointDescription fills in a default when the options leave it
        /// blank.
        /// </summary>
        string operationName;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifiableDataSource"/> class with the specified identifier name,
        /// data source and identifier value.
        /// </summary>
        /// <param name="identifierName">The specified identifier name.</param>
        /// <param name="dataSource">The specified data source.</param>
        /// <param name="identifierValue">The specified identifier value.</param>
        /// <param name="options">The specified options.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="identifierName" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataSource" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="identifierValue" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="options" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public IdentifiableDataSource(string identifierName, IIdentifiableDataSource dataSource, IPropertyValue<object> identifierValue, IdentifiableDataSourceOptions options)
        {
            // Must be non-blank, because it is the key used to look up the identifier among the
            // request parameters.
            ValidationHelper.IsNotNullOrWhiteSpace(identifierName, "identifierName");
            ValidationHelper.IsNotNull(dataSource, "dataSource");
            ValidationHelper.IsNotNull(identifierValue, "identifierValue");
            ValidationHelper.IsNotNull(options, "options");

            this.identifierName = identifierName;
            this.dataSource = dataSource;
            this.identifierValue = identifierValue;
            this.summary = options.Summary;
            this.description = options.Description;
            this.identifierDescription = options.IdentifierDescription;
            // May be null or blank at this point; the owning EndpointDescription resolves it.
            this.operationName = options.OperationName;
        }

        /// <summary>
        /// Gets the identifier name.
        /// </summary>
        /// <value>The identifier name.</value>
        public string IdentifierName
        {
            get { return identifierName; }
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public IIdentifiableDataSource DataSource
        {
            get { return dataSource; }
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
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public LocalizableString Description
        {
            get { return description; }
        }

        /// <summary>
        /// Gets the identifier description.
        /// </summary>
        /// <value>The identifier description.</value>
        public LocalizableString IdentifierDescription
        {
            get { return identifierDescription; }
        }

        public string OperationName
        {
            get { return operationName; }
            // The setter is internal, so only code in this assembly can change the name; everyone
            // else can only read it.
            internal set { operationName = value; }
        }

        /// <summary>
        /// Gets the identifier of the specified object.
        /// </summary>
        /// <param name="object">The specified object.</param>
        /// <param name="context">The context for the publication request.</param>
        /// <returns>The identifier of the specified object</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="object" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="context" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public object GetIdentifier(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, "object");
            ValidationHelper.IsNotNull(context, "context");

            // Returns the raw value. EndpointUriTemplateDataSource formats it with the invariant
            // culture when building item URIs.
            return identifierValue.GetValue(@object, context);
        }
    }
}

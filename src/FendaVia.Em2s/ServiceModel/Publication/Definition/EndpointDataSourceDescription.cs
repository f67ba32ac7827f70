using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the description for a data source of another endpoint.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public sealed class EndpointDataSourceDescription : IEndpointDescription
    {
        readonly DataSourceDescription dataSource;
        readonly LocalizableString description;
        readonly string operationName;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDataSourceDescription"/> class with the specified data source.
        /// </summary>
        /// <param name="dataSource">The specified data source.</param>
        /// <param name="description">The specified description.</param>
        /// <param name="operationName">The specified operation name.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataSource" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="operationName" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        internal EndpointDataSourceDescription(DataSourceDescription dataSource, LocalizableString description, string operationName)
        {
            ValidationHelper.IsNotNull(dataSource, "dataSource");
            // The operation name must be non-blank here, although DataSourceDescription allows it
            // blank; the endpoint's finder passes an already resolved name. The description may be
            // null.
            ValidationHelper.IsNotNullOrWhiteSpace(operationName, "operationName");

            this.dataSource = dataSource;
            this.description = description;
            this.operationName = operationName;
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
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public LocalizableString Description
        {
            get { return description; }
        }

        /// <summary>
        /// Gets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public LocalizableString Summary
        {
            // Not stored; it always reflects the wrapped data source's summary.
            get { return DataSource.Summary; }
        }

        /// <summary>
        /// This is either the data source's own operation name or one derived from the endpoint and
        /// property names.
        /// </summary>
        public string OperationName
        {
            get { return operationName; }
        }
    }
}

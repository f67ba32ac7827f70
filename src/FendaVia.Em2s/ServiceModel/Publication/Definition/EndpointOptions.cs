namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the options for defining an endpoint.
    /// </summary>
    /// <threadsafety static="false" instance="true"/>
    public sealed class EndpointOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointOptions"/> class.
        /// </summary>
        public EndpointOptions()
        {
        }

        /// <summary>
        /// Gets or sets the identifiable data source.
        /// </summary>
        /// <value>The identifiable data source.</value>
        public IdentifiableDataSource IdentifiableDataSource { get; set; }

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public LocalizableString Summary { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public LocalizableString Description { get; set; }

        /// <summary>
        /// Optional. When null or whitespace, EndpointDescription uses a default derived from the
        /// path. Data-source properties without their own name are prefixed with the resolved name.
        /// </summary>
        public string OperationName { get; set; }
    }
}

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the options for defining an identifiable data source.
    /// </summary>
    public sealed class IdentifiableDataSourceOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifiableDataSourceOptions"/> class.
        /// </summary>
        public IdentifiableDataSourceOptions()
		{
		}

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public LocalizableString Summary
        {
            // Summary, description and identifier description are optional and may stay null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public LocalizableString Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the identifier description.
        /// </summary>
        /// <value>The identifier description.</value>
        public LocalizableString IdentifierDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Optional. When null or whitespace, EndpointDescription writes a default derived from the
        /// endpoint path into the IdentifiableDataSource. The resolved name also prefixes derived
        /// data-source operation names.
        /// </summary>
        public string OperationName
        {
            get;
            set;
        }
    }
}

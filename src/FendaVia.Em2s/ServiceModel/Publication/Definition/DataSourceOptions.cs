using System.Collections.ObjectModel;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the options for defining a data source.
    /// </summary>
    public sealed class DataSourceOptions
    {
        readonly Collection<DataSourceParameterDescription> parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceOptions"/> class.
        /// </summary>
        public DataSourceOptions()
        {
            // Created once and exposed without a setter; callers add parameter descriptions to
            // this instance.
            parameters = new();
        }

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public LocalizableString Summary { get; set; }

        public Collection<DataSourceParameterDescription> Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Optional. When null or whitespace, the endpoint derives the name from its own operation
        /// name and the property name.
        /// </summary>
        public string OperationName
	    {
            get;
            set;
        }
    }
}

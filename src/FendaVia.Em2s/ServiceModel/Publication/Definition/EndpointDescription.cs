using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the endpoint description in OpenSystem2.0 hypermedia definition language (HDL).
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public sealed class EndpointDescription : IEndpointDescription
    {
        readonly string path;
        readonly IDataSource dataSource;
        readonly TypeDescription type;
        private readonly ReadOnlyCollection<EndpointDataSourceDescription> dataSources;
        private readonly string operationName;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescription"/> class with the specified path, datasource
        /// type and options.
        /// </summary>
        /// <param name="path">The specified path.</param>
        /// <param name="dataSource">The specified data source.</param>
        /// <param name="type">The type.</param>
        /// <param name="options">The options.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="path" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataSource" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="type" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="options" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public EndpointDescription(string path, IDataSource dataSource, TypeDescription type, EndpointOptions options)
        {
            ValidationHelper.IsNotNull(path, "path");
            ValidationHelper.IsNotNull(dataSource, "dataSource");
            ValidationHelper.IsNotNull(type, "type");
            ValidationHelper.IsNotNull(options, "options");

            // The stored path is normalised by AddEndSlashIfNeed; the default operation names
            // below are computed from the path as passed in.
            this.path = UriHelper.AddEndSlashIfNeed(path);
            this.dataSource = dataSource;
            this.type = type;
            this.IdentifiableDataSource = options.IdentifiableDataSource;
            this.Description = options.Description;
            this.Summary = options.Summary;

            // A null or whitespace operation name falls back to a default derived from the path.
            if (string.IsNullOrWhiteSpace(options.OperationName))
            {
                this.operationName = WebServiceDescriptionHelper.GetDefaultEndpointOperationName(path);
            }
            else
            {
                this.operationName = options.OperationName;
            }

            // This writes into the IdentifiableDataSource instance held by the options. Any other
            // holder of that same instance sees the name set here.
            if (options.IdentifiableDataSource is not null)
            {
                if (string.IsNullOrWhiteSpace(options.IdentifiableDataSource.OperationName))
                {
                    this.IdentifiableDataSource.OperationName = WebServiceDescriptionHelper.GetDefaultIdentifiableEndpointOperationName(path);
                }
                else
                {
                    this.IdentifiableDataSource.OperationName = options.IdentifiableDataSource.OperationName;
                }
            }
            
            // This must run last. The finder reads OperationName and
            // IdentifiableDataSource.OperationName, which are final only after the steps above. It
            // receives this before dataSources is assigned and does not read it.
            this.dataSources = new ReadOnlyCollection<EndpointDataSourceDescription>(DataSourceFinder.Find(this, type));
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            get { return path; }
        }
        
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public TypeDescription Type
        {
            get { return type; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public LocalizableString Description
        {
            get;
        }

        /// <summary>
        /// Gets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public LocalizableString Summary
        {
            get;
        }

        public string OperationName
        {
            get { return operationName; }
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public IDataSource DataSource
        {
            get { return dataSource; }
        }

        /// <summary>
        /// Gets the identifiable data source.
        /// </summary>
        /// <value>The identifiable data source.</value>
        public IdentifiableDataSource IdentifiableDataSource
        {
            get;
        }

        public ReadOnlyCollection<EndpointDataSourceDescription> DataSources
        {
            get { return dataSources; }
        }

        /// <summary>
        /// A visitor that collects one EndpointDataSourceDescription per data-source property. Only
        /// the type's direct properties are visited. Collection, link and simple properties add
        /// nothing, and nested types are not descended into.
        /// </summary>
        sealed class DataSourceFinder : IPropertyTypeDescriptionVisitor<object>
        {
            readonly IList<EndpointDataSourceDescription> dataSourcesFound;
            readonly EndpointDescription endpoint;
            /// <summary>
            /// Set before each Accept call so Visit can read the name and description of the
            /// property being visited.
            /// </summary>
            PropertyDescription currentProperty;

            DataSourceFinder(EndpointDescription endpoint)
            {
                ValidationHelper.IsNotNull(endpoint, "endpoint");

                this.endpoint = endpoint;
                this.dataSourcesFound = new List<EndpointDataSourceDescription>();
            }

            public static IList<EndpointDataSourceDescription> Find(EndpointDescription endpoint, TypeDescription type)
            {
                ValidationHelper.IsNotNull(endpoint, "endpoint");
                ValidationHelper.IsNotNull(type, "type");

                // A new visitor per call keeps currentProperty and the result list to this call
                // alone.
                var visitor = new DataSourceFinder(endpoint);
                visitor.FindCore(type);

                return visitor.dataSourcesFound;
            }

            public object Visit(CollectionPropertyTypeDescription collection)
            {
                ValidationHelper.IsNotNull(collection, "collection");
                return null;
            }

            public object Visit(DataSourcePropertyTypeDescription dataSource)
            {
                ValidationHelper.IsNotNull(dataSource, "dataSource");
                string operationName;

                // The data source's own operation name wins. Otherwise the identifiable operation
                // name is used when present, else the endpoint's, followed by the property name
                // with spaces removed and its first letter raised. For example, "getOrder" and
                // "line items" give "getOrderLineitems".
                if (string.IsNullOrWhiteSpace(dataSource.DataSource.OperationName))
                {
                    if (endpoint.IdentifiableDataSource is not null)
                    {
                        operationName = endpoint.IdentifiableDataSource.OperationName + StringHelper.ToUpperFirstLetter(currentProperty.Name.Replace(" ", string.Empty));
                    }
                    else
                    {
                        operationName = endpoint.OperationName + StringHelper.ToUpperFirstLetter(currentProperty.Name.Replace(" ", string.Empty));
                    }
                }
                else
                {
                    operationName = dataSource.DataSource.OperationName;
                }
                
                dataSourcesFound.Add(new EndpointDataSourceDescription(dataSource.DataSource, currentProperty.Description, operationName));
                return null;
            }

            public object Visit(EndpointLinkPropertyTypeDescription endpointLink)
            {
                ValidationHelper.IsNotNull(endpointLink, "endpointLink");
                return null;
            }

            public object Visit(SimplePropertyTypeDescription property)
            {
                ValidationHelper.IsNotNull(property, "property");
                return null;
            }

            void FindCore(TypeDescription type)
            {
                foreach (PropertyDescription property in type.Properties)
                {
                    currentProperty = property;
                    property.Type.Accept(this);
                }
            }
        }
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Serves a data source nested under one identified object: it loads that object, then returns
    /// the data source's items for it.
    /// </summary>
    sealed class DataSourceUriTemplateDataSource : IUriTemplateDataSource
    {
        readonly EndpointDescription endpoint;
        readonly DataSourceDescription dataSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceUriTemplateDataSource"/> class with the specified endpoint
        /// and data source description.
        /// </summary>
        /// <param name="endpoint">The specified endpoint.</param>
        /// <param name="dataSource">The specified data source.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="endpoint" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="endpoint" />.<see cref="EndpointDescription.IdentifiableDataSource" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataSource" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public DataSourceUriTemplateDataSource(EndpointDescription endpoint, DataSourceDescription dataSource)
        {
            ValidationHelper.IsNotNull(endpoint, "endpoint");
            // Required, because the identifier comes from the request parameter named by the
            // identifiable data source.
            ValidationHelper.IsNotNull(endpoint.IdentifiableDataSource, "IdentifiableDataSource");
            ValidationHelper.IsNotNull(dataSource, "dataSource");

            this.endpoint = endpoint;
            this.dataSource = dataSource;
        }

        /// <summary>
        /// Asynchronously gets the value of the URI template parameter for the specified arguments.
        /// </summary>
        /// <param name="context">The context of the publication request.</param>
        /// <param name="cancellationToken">A token used in order to this operation can be canceled.</param>
        /// <returns>
        /// A task that represents the asynchronous operation. The task result contains the value of the URI template parameter.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="context" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        public async Task<JToken> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            ValidationHelper.IsNotNull(context, "context");

            // The identifier is passed as taken from the request parameters; any parsing is left
            // to the data source.
            object element = await endpoint.IdentifiableDataSource.DataSource.GetDataAsync(context, context.Parameters[endpoint.IdentifiableDataSource.IdentifierName], cancellationToken);

            // An unknown identifier raises ObjectNotFoundException, naming the type, the value and
            // the parameter, before the nested data source is used.
            if (element is null)
            {
                throw new ObjectNotFoundException(StringHelper.FormatCurrentUICulture(PublicationUIResources.ObjectNotFound, endpoint.Type.Name, context.Parameters[endpoint.IdentifiableDataSource.IdentifierName], endpoint.IdentifiableDataSource.IdentifierName));
            }

            // Required parameters and a missing data source are checked inside
            // DataSourceDescription.GetDataAsync. A null item sequence comes back as null.
            return await dataSource.GetDataAsync(element, context, cancellationToken).ConfigureAwait(false);
        }
    }
}

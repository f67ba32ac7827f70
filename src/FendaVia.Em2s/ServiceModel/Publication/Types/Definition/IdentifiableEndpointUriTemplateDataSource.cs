/*
 * Resolves one object of an endpoint by its identifier and projects it with the endpoint's type.
 * The identifier value is read from the request parameters under the IdentifiableDataSource's
 * IdentifierName and passed to that data source. A null result is reported as
 * ObjectNotFoundException instead of producing an empty token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    sealed class IdentifiableEndpointUriTemplateDataSource : IUriTemplateDataSource
    {
        readonly EndpointDescription endpoint;

        public IdentifiableEndpointUriTemplateDataSource(EndpointDescription endpoint)
        {
            ValidationHelper.IsNotNull(endpoint, "endpoint");
            // GetDataAsync dereferences the identifiable data source without a check, so it is
            // required here at construction.
            ValidationHelper.IsNotNull(endpoint.IdentifiableDataSource, "IdentifiableDataSource");

            this.endpoint = endpoint;
        }

        public async Task<JToken> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            ValidationHelper.IsNotNull(context, "context");

            object element = await endpoint.IdentifiableDataSource.DataSource.GetDataAsync(context, context.Parameters[endpoint.IdentifiableDataSource.IdentifierName], cancellationToken).ConfigureAwait(false);

            if (element is null)
            {
                // The message carries the endpoint type name, the requested identifier value and
                // the identifier parameter name.
                throw new ObjectNotFoundException(StringHelper.FormatCurrentUICulture(PublicationUIResources.ObjectNotFound, endpoint.Type.Name, context.Parameters[endpoint.IdentifiableDataSource.IdentifierName], endpoint.IdentifiableDataSource.IdentifierName));
            }
            else
            {
                return endpoint.Type.Project(element, context);
            }
        }
    }
}

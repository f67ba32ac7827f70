/*
 * Builds the JSON array for an endpoint's collection. It awaits the endpoint's data source and
 * projects each element with the endpoint's type. Null elements stay as JSON nulls, so positions
 * match the source sequence. When the endpoint has an identifiable data source, each element is
 * projected under a context whose URI is extended by that element's identifier, so links built
 * during projection are relative to the element.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    sealed class EndpointUriTemplateDataSource : IUriTemplateDataSource
    {
        readonly EndpointDescription endpoint;

        public EndpointUriTemplateDataSource(EndpointDescription endpoint)
        {
            ValidationHelper.IsNotNull(endpoint, "endpoint");

            this.endpoint = endpoint;
        }

        public async Task<JToken> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            ValidationHelper.IsNotNull(context, "context");

            System.Collections.IEnumerable elements = await endpoint.DataSource.GetDataAsync(context, cancellationToken).ConfigureAwait(false);
            var array = new JArray();

            foreach (object element in elements)
            {
                if (element is null)
                {
                    array.Add(null);
                }
                else
                {
                    IPublicationRequestContext actualContext;

                    if (endpoint.IdentifiableDataSource is not null)
                    {
                        object identifier = endpoint.IdentifiableDataSource.GetIdentifier(element, context);
                        // The identifier is formatted with the invariant culture and followed by a
                        // slash. For example, a request URI ending in "orders/" with identifier 42
                        // gives "orders/42/".
                        var uri = new Uri(context.Uri + Convert.ToString(identifier, CultureInfo.InvariantCulture) + "/");
                        actualContext = new PublicationRequestContext((PublicationRequestContext)context, uri);
                    }
                    else
                    {
                        actualContext = context;
                    }

                    array.Add(endpoint.Type.Project(element, actualContext));
                }
            }

            return array;
        }
    }
}

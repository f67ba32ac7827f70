/*
 * Internal data source that produces a JSON token, or null, for a request.
 */
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication;

interface IUriTemplateDataSource
{
    Task<JToken?> GetDataAsync(
        IPublicationRequestContext context,
        CancellationToken cancellationToken = default);
}

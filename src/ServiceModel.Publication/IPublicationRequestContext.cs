/*
 * Per-request information: the request URI, the parameters, service access, and turning endpoint
 * paths into URIs.
 */
using System.Collections.Specialized;

namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IPublicationRequestContext : IServiceProvider
{
    Uri Uri { get; }

    NameValueCollection Parameters { get; }

    Uri ResolveEndpointPath(string endpointPath);
}

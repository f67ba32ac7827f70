using System.Collections.Specialized;

namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// Represents the context of a publication request.
/// </summary>
public sealed class PublicationRequestContext : IPublicationRequestContext
{
    private readonly Uri baseAddress;
    private readonly IServiceProvider serviceProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="PublicationRequestContext"/> class.
    /// </summary>
    /// <param name="baseAddress">The address, ending with a slash, that the endpoints are published under.</param>
    /// <param name="uri">The URI of the request, without its query.</param>
    /// <param name="parameters">The parameters of the request.</param>
    /// <param name="serviceProvider">The services of the request.</param>
    /// <exception cref="ArgumentNullException">An argument is <c>null</c>.</exception>
    public PublicationRequestContext(
        Uri baseAddress,
        Uri uri,
        NameValueCollection parameters,
        IServiceProvider serviceProvider)
    {
        ValidationHelper.IsNotNull(baseAddress, nameof(baseAddress));
        ValidationHelper.IsNotNull(uri, nameof(uri));
        ValidationHelper.IsNotNull(parameters, nameof(parameters));
        ValidationHelper.IsNotNull(serviceProvider, nameof(serviceProvider));

        this.baseAddress = baseAddress;
        this.serviceProvider = serviceProvider;
        Uri = uri;
        Parameters = parameters;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PublicationRequestContext"/> class from another context,
    /// with another URI.
    /// </summary>
    /// <param name="context">The context to copy.</param>
    /// <param name="uri">The URI of the new context.</param>
    /// <exception cref="ArgumentNullException"><paramref name="context"/> or <paramref name="uri"/> is <c>null</c>.</exception>
    public PublicationRequestContext(PublicationRequestContext context, Uri uri)
    {
        ValidationHelper.IsNotNull(context, nameof(context));
        ValidationHelper.IsNotNull(uri, nameof(uri));

        baseAddress = context.baseAddress;
        serviceProvider = context.serviceProvider;
        Uri = uri;
        Parameters = context.Parameters;
    }

    /// <summary>
    /// Gets the URI of the request, without its query.
    /// </summary>
    public Uri Uri { get; }

    /// <summary>
    /// Gets the parameters of the request.
    /// </summary>
    public NameValueCollection Parameters { get; }

    /// <summary>
    /// Gets the absolute URI of the endpoint published under the specified path.
    /// </summary>
    /// <param name="endpointPath">The path of the endpoint.</param>
    /// <exception cref="ArgumentNullException"><paramref name="endpointPath"/> is <c>null</c>.</exception>
    public Uri ResolveEndpointPath(string endpointPath)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(endpointPath, nameof(endpointPath));

        return new Uri(baseAddress, endpointPath);
    }

    /// <summary>
    /// Gets the service of the specified type, or <c>null</c>.
    /// </summary>
    /// <param name="serviceType">The type of the service.</param>
    public object? GetService(Type serviceType) => serviceProvider.GetService(serviceType);
}

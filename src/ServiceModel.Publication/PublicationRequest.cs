namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// Represents a GET request of a publication endpoint.
/// </summary>
public sealed class PublicationRequest
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PublicationRequest"/> class.
    /// </summary>
    /// <param name="uri">The absolute URI of the request, with its query.</param>
    /// <param name="format">The name of the response format, such as <c>json</c>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="uri"/> or <paramref name="format"/> is <c>null</c>.</exception>
    public PublicationRequest(Uri uri, string format)
    {
        ValidationHelper.IsNotNull(uri, nameof(uri));
        ValidationHelper.IsNotNullOrWhiteSpace(format, nameof(format));

        Uri = uri;
        Format = format;
    }

    /// <summary>
    /// Gets the absolute URI of the request, with its query.
    /// </summary>
    public Uri Uri { get; }

    /// <summary>
    /// Gets the name of the response format.
    /// </summary>
    public string Format { get; }
}

namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// Represents the MIME type of a response.
/// </summary>
public sealed class MimeType
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MimeType"/> class.
    /// </summary>
    /// <param name="mediaType">The media type, such as <c>application/json</c>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="mediaType"/> is <c>null</c>.</exception>
    public MimeType(string mediaType)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(mediaType, nameof(mediaType));

        MediaType = mediaType;
    }

    /// <summary>
    /// Gets the media type, such as <c>application/json</c>.
    /// </summary>
    public string MediaType { get; }

    /// <summary>
    /// Returns the media type.
    /// </summary>
    public override string ToString() => MediaType;
}

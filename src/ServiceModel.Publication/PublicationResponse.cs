namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// Represents the response to a <see cref="PublicationRequest"/>.
/// </summary>
public sealed class PublicationResponse
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PublicationResponse"/> class.
    /// </summary>
    /// <param name="mimeType">The MIME type of the content.</param>
    /// <param name="content">The serialized content.</param>
    /// <exception cref="ArgumentNullException"><paramref name="mimeType"/> or <paramref name="content"/> is <c>null</c>.</exception>
    public PublicationResponse(MimeType mimeType, byte[] content)
    {
        ValidationHelper.IsNotNull(mimeType, nameof(mimeType));
        ValidationHelper.IsNotNull(content, nameof(content));

        MimeType = mimeType;
        Content = content;
    }

    /// <summary>
    /// Gets the MIME type of the content.
    /// </summary>
    public MimeType MimeType { get; }

    /// <summary>
    /// Gets the serialized content.
    /// </summary>
    public byte[] Content { get; }
}

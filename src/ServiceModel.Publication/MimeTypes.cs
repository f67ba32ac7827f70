namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// The known MIME types.
/// </summary>
public static class MimeTypes
{
    /// <summary>
    /// Gets the JSON MIME type.
    /// </summary>
    public static MimeType Json { get; } = new MimeType("application/json");
}

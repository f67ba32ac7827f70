namespace FendaVia.Em2s;

/// <summary>
/// URI helpers.
/// </summary>
internal static class UriHelper
{
    /// <summary>
    /// Appends <paramref name="segment"/> and a slash to <paramref name="uri"/>, which ends with a slash.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="uri"/> or <paramref name="segment"/> is <c>null</c>.</exception>
    public static Uri AppendSegment(Uri uri, string segment)
    {
        ValidationHelper.IsNotNull(uri, nameof(uri));
        ValidationHelper.IsNotNull(segment, nameof(segment));

        return new Uri(uri.AbsoluteUri + Uri.EscapeDataString(segment) + "/");
    }
}

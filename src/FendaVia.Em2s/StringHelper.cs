using System.Globalization;

namespace FendaVia.Em2s;

/// <summary>
/// String helpers.
/// </summary>
internal static class StringHelper
{
    /// <summary>
    /// Formats <paramref name="format"/> with <paramref name="arguments"/> in the current UI culture.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="format"/> is <c>null</c>.</exception>
    public static string FormatCurrentUICulture(this string format, params object?[] arguments)
    {
        ValidationHelper.IsNotNull(format, nameof(format));

        return string.Format(CultureInfo.CurrentUICulture, format, arguments);
    }

    /// <summary>
    /// Formats <paramref name="format"/> with <paramref name="arguments"/> in the invariant culture.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="format"/> is <c>null</c>.</exception>
    public static string FormatInvariantCulture(this string format, params object?[] arguments)
    {
        ValidationHelper.IsNotNull(format, nameof(format));

        return string.Format(CultureInfo.InvariantCulture, format, arguments);
    }

    /// <summary>
    /// Gives <paramref name="value"/> with its first letter in upper case.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is <c>null</c>.</exception>
    public static string ToUpperFirstLetter(string value)
    {
        ValidationHelper.IsNotNull(value, nameof(value));

        return value.Length == 0 ? value : char.ToUpperInvariant(value[0]) + value.Substring(1);
    }
}

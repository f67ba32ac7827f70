namespace FendaVia.Em2s;

/// <summary>
/// Represents a text shown to the users of a published web service.
/// </summary>
public sealed class LocalizableString
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LocalizableString"/> class with the specified text.
    /// </summary>
    /// <param name="value">The text.</param>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is <c>null</c>.</exception>
    public LocalizableString(string value)
    {
        ValidationHelper.IsNotNull(value, nameof(value));

        Value = value;
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    public string Value { get; }

    /// <summary>
    /// Gets the text of <paramref name="value"/>, or <c>null</c> for a <c>null</c> reference.
    /// </summary>
    public static explicit operator string?(LocalizableString? value) => value?.Value;

    /// <summary>
    /// Returns the text.
    /// </summary>
    public override string ToString() => Value;
}

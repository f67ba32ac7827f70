namespace FendaVia.Em2s.Core.Common.Validation;

/// <summary>
/// Checks the arguments of public members.
/// </summary>
internal static class ValidationHelper
{
    /// <summary>
    /// Throws when <paramref name="value"/> is <c>null</c>.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is <c>null</c>.</exception>
    public static void IsNotNull(object? value, string parameterName)
    {
        if (value is null)
            throw new ArgumentNullException(parameterName);
    }

    /// <summary>
    /// Throws when <paramref name="value"/> is <c>null</c>, empty or only white space.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException"><paramref name="value"/> is empty or only white space.</exception>
    public static void IsNotNullOrWhiteSpace(string? value, string parameterName)
    {
        IsNotNull(value, parameterName);
        IsNotWhiteSpace(value, parameterName);
    }

    /// <summary>
    /// Throws when <paramref name="value"/> is empty or only white space; <c>null</c> passes.
    /// </summary>
    /// <exception cref="ArgumentException"><paramref name="value"/> is empty or only white space.</exception>
    public static void IsNotWhiteSpace(string? value, string parameterName)
    {
        if (value is not null && string.IsNullOrWhiteSpace(value))
            throw new ArgumentException("The value cannot be empty or only white space.", parameterName);
    }

    /// <summary>
    /// Throws when <paramref name="items"/> or one of its items is <c>null</c>.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="items"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException">An item of <paramref name="items"/> is <c>null</c>.</exception>
    public static void AllItemsAreNotNull<T>(IEnumerable<T>? items, string parameterName)
    {
        IsNotNull(items, parameterName);

        if (items!.Any(item => item is null))
            throw new ArgumentException("The collection cannot contain a null item.", parameterName);
    }

    /// <summary>
    /// Throws when <paramref name="value"/> is not a value defined by its enumeration.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is not defined.</exception>
    public static void IsDefined<TEnum>(TEnum value, string parameterName)
        where TEnum : struct, Enum
    {
        if (!Enum.IsDefined(value))
            throw new ArgumentOutOfRangeException(parameterName, value, "The value is not defined by its enumeration.");
    }
}

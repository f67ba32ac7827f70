namespace System.Diagnostics.Contracts;

/// <summary>
/// Checks the preconditions of a method.
/// </summary>
internal static class ContractReboot
{
    /// <summary>
    /// Throws when <paramref name="condition"/> is <c>false</c>.
    /// </summary>
    /// <exception cref="ArgumentException"><paramref name="condition"/> is <c>false</c>.</exception>
    public static void Requires(bool condition, string? message)
    {
        if (!condition)
            throw new ArgumentException(message ?? "A precondition failed.");
    }
}

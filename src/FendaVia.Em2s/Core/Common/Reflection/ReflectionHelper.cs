using System.Reflection;

namespace FendaVia.Em2s.Core.Common.Reflection;

/// <summary>
/// Reflection helpers.
/// </summary>
internal static class ReflectionHelper
{
    /// <summary>
    /// Gets the underlying type of a <see cref="Nullable{T}"/> type, else the type itself.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> is <c>null</c>.</exception>
    public static Type GetNonNullableType(Type type)
    {
        ValidationHelper.IsNotNull(type, nameof(type));

        return Nullable.GetUnderlyingType(type) ?? type;
    }

    /// <summary>
    /// Creates an instance of <paramref name="type"/> through its constructor, public or not,
    /// that takes <paramref name="arguments"/>.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> is <c>null</c>.</exception>
    public static object Instantiate(Type type, object?[] arguments)
    {
        ValidationHelper.IsNotNull(type, nameof(type));

        return Activator.CreateInstance(
            type,
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            null,
            arguments,
            null)!;
    }

    /// <summary>
    /// Gets the generic arguments with which <paramref name="type"/> is or implements the generic interface
    /// <paramref name="genericTypeDefinition"/>.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="type"/> or <paramref name="genericTypeDefinition"/> is <c>null</c>.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="type"/> neither is nor implements <paramref name="genericTypeDefinition"/>.
    /// </exception>
    public static Type[] GetGenericArgumentsOfType(Type type, Type genericTypeDefinition)
    {
        ValidationHelper.IsNotNull(type, nameof(type));
        ValidationHelper.IsNotNull(genericTypeDefinition, nameof(genericTypeDefinition));

        var implemented = type.GetInterfaces().Prepend(type)
            .FirstOrDefault(itf => itf.IsGenericType && itf.GetGenericTypeDefinition() == genericTypeDefinition);

        return implemented?.GetGenericArguments()
            ?? throw new ArgumentException(
                $"The type '{type}' does not implement '{genericTypeDefinition}'.", nameof(type));
    }
}

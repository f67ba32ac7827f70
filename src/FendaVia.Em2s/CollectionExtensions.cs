using System.Collections.ObjectModel;

namespace FendaVia.Em2s;

/// <summary>
/// Collection helpers.
/// </summary>
internal static class CollectionExtensions
{
    /// <summary>
    /// Copies <paramref name="items"/> into a new read-only collection.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="items"/> is <c>null</c>.</exception>
    public static ReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> items)
    {
        ValidationHelper.IsNotNull(items, nameof(items));

        return new ReadOnlyCollection<T>(items.ToList());
    }

    /// <summary>
    /// Adds <paramref name="items"/> to <paramref name="collection"/>.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="collection"/> or <paramref name="items"/> is <c>null</c>.</exception>
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        ValidationHelper.IsNotNull(collection, nameof(collection));
        ValidationHelper.IsNotNull(items, nameof(items));

        foreach (var item in items)
            collection.Add(item);
    }
}

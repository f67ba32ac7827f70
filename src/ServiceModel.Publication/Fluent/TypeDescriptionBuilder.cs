/*
 * Collects named property builders and a description for an object type T, then turns them into a
 * TypeDescription. Property returns the existing builder when a name repeats, so every call with
 * that name keeps configuring the same property.
 */
using FendaVia.Em2s.Core.Common.Validation;

namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public sealed class TypeDescriptionBuilder<T> : ITypeDescriptionBuilder
{
    private readonly IDictionary<string, IPropertyDescriptionBuilder> properties;
    private readonly TypeOptions options;

    internal TypeDescriptionBuilder(string name)
    {
        ValidationHelper.IsNotWhiteSpace(name, nameof(name));

        Name = name;
        properties = new Dictionary<string, IPropertyDescriptionBuilder>();
        options = new TypeOptions();
    }

    internal string Name { get; }

    public PropertyDescriptionBuilder<T> Property(string name)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));

        // Names are matched with the dictionary's default case-sensitive ordinal comparer, so "Id"
        // and "id" become two separate properties.
        if (properties.TryGetValue(name, out var property))
            return (PropertyDescriptionBuilder<T>) property;

        property = new PropertyDescriptionBuilder<T>(name, this);
        properties.Add(name, property);

        return (PropertyDescriptionBuilder<T>) property;
    }

    public TypeDescriptionBuilder<T> WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));

        options.Description = description;
        return this;
    }

    ITypeDescriptionBuilder ITypeDescriptionBuilder.WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        return WithDescription(description);
    }

    TypeDescriptionBase ITypeDescriptionBuilder.Build()
    {
        // Each call builds every property again, so changes made after one Build appear only in a
        // later Build.
        return new TypeDescription(
            Name,
            properties.Values.Select(property => property.Build()).ToArray(),
            options);
    }
}

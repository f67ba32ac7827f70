namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// <para>Allows to build an enum <see cref="TypeDescription"/>.</para>
/// <para>This type cannot be inherited.</para>
/// </summary>
/// <typeparam name="T">
/// <para>
/// The enum type.
/// </para>
/// </typeparam>
public sealed class EnumDescriptionBuilder<T>
    : ITypeDescriptionBuilder
{
    #region Instance Initialization

    /// <summary>
    /// <para>Initializes a new <see cref="EnumDescriptionBuilder"/> instance.</para>
    /// </summary>
    internal EnumDescriptionBuilder()
    {
        // Keyed by value name so that a duplicate name is rejected.
        this.values = new Dictionary<string, IEnumValueDescriptionBuilder>();
        // Holds the enum-level description. The individual values keep their own options.
        this.options = new EnumOptions();
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>Declares a new enmum value.</para>
    /// </summary>
    /// <param name="name">
    /// <para>
    /// The value name.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>An <see cref="EnumValueDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="name"/> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <para>A value named <paramref name="name"/> already exists.</para>
    /// </exception>
    public EnumValueDescriptionBuilder<T> Enum(string name)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));

        // The dictionary uses the default string comparer, which is ordinal and case-sensitive, so
        // "Open" and "open" are distinct values.
        if (this.values.ContainsKey(name))
        {
            throw new ArgumentException(
                StringHelper.FormatCurrentUICulture(
                    FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.EnumValueAlreadyExists,
                    name),
                nameof(name));
        }

        EnumValueDescriptionBuilder<T> builder = new (name);
        // The builder is stored before it is returned, so When and WithDescription calls made
        // afterwards still reach Build.
        this.values.Add(name, builder);
        return builder;
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>Sets the description of the described <see cref="TypeDescription"/>.</para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EnumDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="description"/> is <c>null</c>.</para>
    /// </exception>
    public EnumDescriptionBuilder<T> WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        this.options.Description = description;
        return this;
    }

    /// <summary>
    /// <para>Builds a <see cref="TypeDescription"/> instance.</para>
    /// </summary>
    /// <returns>
    /// <para>A <see cref="TypeDescription"/> instance.</para>
    /// </returns>
    TypeDescriptionBase ITypeDescriptionBuilder.Build()
        => new EnumDescription(this.values.Values.Select(value => value.Build()).ToArray(), this.options);

    /// <summary>
    /// The interface view sets the same description as the public method and returns this builder
    /// typed as ITypeDescriptionBuilder.
    /// </summary>
    ITypeDescriptionBuilder ITypeDescriptionBuilder.WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        return this.WithDescription(description);
    }    

    #endregion

    #region Private Instance Fields

    private readonly IDictionary<string, IEnumValueDescriptionBuilder> values;
    private readonly EnumOptions options;

    #endregion
}

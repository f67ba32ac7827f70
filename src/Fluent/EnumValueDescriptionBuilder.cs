namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using System;

/// <summary>
/// <para>Allows to build a <see cref="EnumValueDescription"/>.</para>
/// <para>This type cannot be inherited.</para>
/// </summary>
/// <typeparam name="T">
/// <para>
/// The enum value type.
/// </para>
/// </typeparam>
public sealed class EnumValueDescriptionBuilder<T>
    : IEnumValueDescriptionBuilder
{
    #region Instance Initialization

    /// <summary>
    /// <para>Initializes a new <see cref="EnumValueDescriptionBuilder"/> instance.</para>
    /// </summary>
    /// <param name="name">
    /// <para>The value name.</para>
    /// </param>
    internal EnumValueDescriptionBuilder(string name)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
        this.name = name;
        this.options = new EnumValueOptions();
        // By default the value is always available, until When replaces the condition.
        this.condition = value => true;
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>Defines a condition which if satisfied make this value available.</para>
    /// </summary>
    /// <param name="condition">
    /// <para>A delegate which determines if the value is available for publication.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EnumValueDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="condition"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EnumValueDescriptionBuilder<T> When(Func<T, bool> condition)
    {
        ValidationHelper.IsNotNull(condition, nameof(condition));
        // Replaces any earlier condition. Conditions are not combined.
        this.condition = condition;
        return this;
    }

    /// <summary>
    /// <para>Defines an enum value description.</para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EnumValueDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="description"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EnumValueDescriptionBuilder<T> WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        // Each call overwrites the previous description.
        this.options.Description = description;
        return this;
    }

    #endregion

    #region IEnumValueDescriptionBuilder Members

    /// <summary>
    /// <para>Builds an <see cref="EnumValueDescription"/> instance for an<see cref="EnumDescription"/>.</para>
    /// </summary>
    /// <returns>
    /// <para>A <see cref="EnumValueDescription"/> instance.</para>
    /// </returns>
    EnumValueDescription IEnumValueDescriptionBuilder.Build()
        => new EnumValueDescription(
            this.name,
            new EnumValueConditionAdapter(this.condition),
            this.options);

    #endregion

    #region Private Classes

    /// <summary>
    /// Adapts the typed condition to IEnumValueCondition, which receives an untyped object.
    /// </summary>
    private sealed class EnumValueConditionAdapter : IEnumValueCondition
    {
        /// <summary>
        /// The condition current at Build is captured here. A When call after Build does not reach
        /// descriptions already built.
        /// </summary>
        public EnumValueConditionAdapter(Func<T, bool> condition)
        {
            ValidationHelper.IsNotNull(condition, nameof(condition));
            this.condition = condition;
        }

        #region IEnumValueCondition Members

        /// <summary>
        /// The request context is not consulted. The object is cast to T, so a value of another
        /// type throws InvalidCastException.
        /// </summary>
        public bool IsTrue(object @object, IPublicationRequestContext context)
            => this.condition((T)@object);

        #endregion

        private readonly Func<T, bool> condition;
    }

    #endregion

    #region Instance Fields

    private readonly string name;
    private readonly EnumValueOptions options;
    private Func<T, bool> condition;

    #endregion
}

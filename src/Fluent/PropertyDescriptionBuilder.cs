namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using FendaVia.Em2s.Core;
using System;
using System.Collections.Generic;

/// <summary>
/// <para>
/// Allows the building of a <see cref="PropertyDescription"/>.
/// </para>
/// <para>
/// This type cannot be inherited.
/// </para>
/// </summary>
/// <typeparam name="T">
/// <para>
/// The type owning the property being represented.
/// </para>
/// </typeparam>
public sealed class PropertyDescriptionBuilder<T>
    : IPropertyDescriptionBuilder, IPropertyDescriptionBuilderWithEvaluationContext<T>
{
    #region Instance Initialization

    /// <summary>
    /// <para>Initializes a new <see cref="PropertyDescriptionBuilder"/> instance.</para>
    /// </summary>
    /// <param name="name">
    /// <para>The property name.</para>
    /// </param>
    /// <param name="parentTypeDescriptionBuilder">
    /// <para>The <see cref="TypeDescriptionBuilder{T}"/> owning the property.</para>
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="name"/> is <c>null</c>.
    /// </para>
    /// </exception>
    internal PropertyDescriptionBuilder(
        string name,
        TypeDescriptionBuilder<T> parentTypeDescriptionBuilder)
    {
        // Only the name is validated. Derived properties build their names from it with a "/"
        // separator.
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
        this.name = name;
        this.parentTypeDescriptionBuilder = parentTypeDescriptionBuilder;
        // Holds property-level settings such as the description. The type-specific settings live
        // in the bound type builder.
        this.options = new PropertyOptions();
    }
   
    #endregion

    #region Instance Properties

    /// <summary>
    /// <para>The property name.</para>
    /// </summary>
    public string Name { get => this.name; }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>
    /// Sets the description of the described <see cref="PropertyDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="PropertyDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="description"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public PropertyDescriptionBuilder<T> WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        // Each call overwrites the previous description.
        this.options.Description = description;
        return this;
    }

    /// <summary>
    /// <para>
    /// Switches the property value getter mode to an evaluation context object approach.
    /// </para>
    /// </summary>
    public IPropertyDescriptionBuilderWithEvaluationContext<T> UsingEvaluationContext() => this;

    /// <summary>
    /// <para>
    /// Sets the method used to retrieve the value of the described property from its owner and
    /// indicate it represents a simple element.
    /// </para>
    /// </summary>
    /// <typeparam name="TResult">
    /// <para>The type of the described property.</para>
    /// </typeparam>
    /// <param name="expression">
    /// <para>The expression to produce property value.</para>
    /// </param>
    /// <returns>
    /// <para>A <see cref="SimplePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    public SimplePropertyTypeDescriptionBuilder<TResult> BindTo<TResult>(Func<T, TResult> expression)
    {
        ValidationHelper.IsNotNull(expression, nameof(expression));

        // The owner-only expression is wrapped to read CurrentObject from the evaluation context.
        // It then takes the same path as callers using UsingEvaluationContext.
        return this.UsingEvaluationContext()
            .BindTo(PropertyValueEvaluationContextTranslator<TResult>.Create(expression));
    }

    /// <summary>
    /// <para>
    /// Sets the method used to retrieve the value of the described property from its owner and
    /// indicate it represents a collection element.
    /// </para>
    /// </summary>
    /// <typeparam name="TElement">
    /// <para>The type of the elements of the described property value.</para>
    /// </typeparam>
    /// <param name="expression">
    /// <para>The expression to produce property value. This expression must return an
    /// <see cref="IEnumerable{T}"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>A <see cref="CollectionPropertyTypeDescriptionBuilder{TElement}"/> instance.</para>
    /// </returns>
    public CollectionPropertyTypeDescriptionBuilder<TElement> BindToCollection<TElement>(
        Func<T, IEnumerable<TElement>> expression)
    {
        ValidationHelper.IsNotNull(expression, nameof(expression));

        // Wrapped the same way as BindTo. The result is bound as a collection of TElement.
        return this.UsingEvaluationContext()
            .BindToCollection<TElement>(PropertyValueEvaluationContextTranslator<IEnumerable<TElement>>.Create(expression));
    }

    /// <summary>
    /// <para>
    /// Sets the method used to retrieve the value of the described property from its owner and
    /// indicate it represents a data source.
    /// </para>
    /// </summary>
    /// <typeparam name="TDataSource">
    /// <para>The type of the data source.</para>
    /// </typeparam>
    /// <param name="expression">
    /// <para>The expression to produce property value.</para>
    /// </param>
    /// <returns>
    /// <para>A <see cref="DataSourcePropertyTypeDescriptionBuilder{TResult}"/> instance.</para>
    /// </returns>
    public DataSourcePropertyTypeDescriptionBuilder<TDataSource> BindToDataSource<TDataSource>(
        Func<T, TDataSource> expression)
        where TDataSource : IDataSource
    {
        ValidationHelper.IsNotNull(expression, nameof(expression));

        // Wrapped the same way as BindTo. TDataSource keeps its IDataSource constraint through to
        // the data source builder.
        return this.UsingEvaluationContext()
            .BindToDataSource<TDataSource>(PropertyValueEvaluationContextTranslator<TDataSource>.Create(expression));
    }

    /// <summary>
    /// <para>
    /// Sets the method used to retrieve the value of the described property from its owner and
    /// indicate it represents a link to a collection element.
    /// </para>
    /// </summary>
    /// <typeparam name="TIdentifier">
    /// <para>The type of the object identifier.</para>
    /// </typeparam>
    /// <param name="expression">
    /// <para>The expression to produce property value.</para>
    /// </param>
    /// <returns>
    /// <para>A <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/>
    /// instance.</para>
    /// </returns>
    public EndpointLinkPropertyTypeDescriptionBuilder EndpointLink<TIdentifier>(
        Func<T, TIdentifier> expression)
    {
        ValidationHelper.IsNotNull(expression, nameof(expression));

        // Wrapped the same way as BindTo. The identifier getter ignores the request context.
        return this.UsingEvaluationContext()
            .EndpointLink(PropertyValueEvaluationContextTranslator<TIdentifier>.Create(expression));
    }

    /// <summary>
    /// <para>
    /// Creates a new sub property of this property.
    /// </para>
    /// </summary>
    /// <param name="derivedPropertySuffix">
    /// <para>The called property name suffix.</para>
    /// </param>
    /// <returns>
    /// <para>A new <see cref="PropertyDescriptionBuilder"/> instance.</para>
    /// </returns>
    public PropertyDescriptionBuilder<T> CreateDerivedProperty(string derivedPropertySuffix)
        => this.parentTypeDescriptionBuilder.Property(this.name + "/" + derivedPropertySuffix);

    #endregion

    #region IPropertyDescriptionBuilderTemplate Members

    SimplePropertyTypeDescriptionBuilder<TResult> IPropertyDescriptionBuilderWithEvaluationContext<T>.BindTo<TResult>(
        Func<IPropertyValueEvaluationContext<T>, TResult> expression)
    {
        var builder = SimplePropertyTypeDescriptionBuilder<TResult>
            .CreateFrom(this, expression);

        // Every Bind or EndpointLink call replaces the property's type builder. Only the last one
        // is built.
        this.typeDescriptionBuilder = builder;
        return builder;
    }

    CollectionPropertyTypeDescriptionBuilder<TElement> IPropertyDescriptionBuilderWithEvaluationContext<T>.BindToCollection<TElement>(
        Func<IPropertyValueEvaluationContext<T>, IEnumerable<TElement>> expression)
    {
        var builder = CollectionPropertyTypeDescriptionBuilder<TElement>
            .CreateFrom(this, expression);

        // Replaces any earlier binding, as with BindTo.
        this.typeDescriptionBuilder = builder;
        return builder;
    }

    DataSourcePropertyTypeDescriptionBuilder<TDataSource> IPropertyDescriptionBuilderWithEvaluationContext<T>.BindToDataSource<TDataSource>(
        Func<IPropertyValueEvaluationContext<T>, TDataSource> expression)
    {
        var builder = DataSourcePropertyTypeDescriptionBuilder<TDataSource>
            .CreateFrom(this, expression);

        // Replaces any earlier binding, as with BindTo.
        this.typeDescriptionBuilder = builder;
        return builder;
    }

    EndpointLinkPropertyTypeDescriptionBuilder IPropertyDescriptionBuilderWithEvaluationContext<T>.EndpointLink<TIdentifier>(
        Func<IPropertyValueEvaluationContext<T>, TIdentifier> expression)
    {
        var builder = EndpointLinkPropertyTypeDescriptionBuilder
            .CreateFrom(this, expression);

        // Replaces any earlier binding, as with BindTo.
        this.typeDescriptionBuilder = builder;
        return builder;
    }

    IPropertyDescriptionBuilderWithEvaluationContext<T> IPropertyDescriptionBuilderWithEvaluationContext<T>.WithDescription(LocalizableString description)
    {
        this.options.Description = description;
        return this;
    }

    IPropertyDescriptionBuilder IPropertyDescriptionBuilder.WithDescription(LocalizableString description)
    {
        // Checked here as well, so a call through the interface reports the same parameter name as
        // a direct call.
        ValidationHelper.IsNotNull(description, nameof(description));
        return this.WithDescription(description);
    }    

    /// <summary>
    /// <para>
    /// Builds a new instance of the type derived from the <see cref="PropertyDescription"/> type.
    /// </para>
    /// </summary>
    /// <returns>
    /// <para>
    /// A <see cref="PropertyDescription"/> instance.
    /// </para>
    /// </returns>
    PropertyDescription IPropertyDescriptionBuilder.Build()
        => new (this.name, typeDescriptionBuilder.Build(), this.options);

    #endregion

    #region Private Classes

    /// <summary>
    /// <para>
    /// Converts a <see cref="Func{T, TResult}"/> into a
    /// <see cref="Func{IPropertyValueEvaluationContext, TResult}"/>.
    /// </para>
    /// </summary>
    /// <typeparam name="TResult">
    /// <para>The result of the <see cref="Func{T, TResult}"/> delegate.</para>
    /// </typeparam>
    private sealed class PropertyValueEvaluationContextTranslator<TResult>
    {
        #region Instance Initialization

        /// <summary>
        /// <para>Initializes a new <see cref="PropertyValueEvaluationContextTranslator"/>
        /// instance.</para>
        /// </summary>
        /// <param name="expression">
        /// <para>The expression to translate into a
        /// <see cref="Func{IPropertyValueEvaluationContext, TResult}"/>.</para>
        /// </param>
        private PropertyValueEvaluationContextTranslator(Func<T, TResult> expression)
        {
            ValidationHelper.IsNotNull(expression, nameof(expression));
            this.expression = expression;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Returns a delegate bound to a new translator instance, which keeps the original
        /// expression alive for as long as the delegate is used.
        /// </summary>
        public static Func<IPropertyValueEvaluationContext<T>, TResult> Create(
            Func<T, TResult> expression)
        {
            ValidationHelper.IsNotNull(expression, nameof(expression));

            return new PropertyValueEvaluationContextTranslator<TResult>(expression).Evaluate;
        }

        /// <summary>
        /// Only CurrentObject reaches the expression. The request services in the context are not
        /// available to it.
        /// </summary>
        private TResult Evaluate(IPropertyValueEvaluationContext<T> context)
            => this.expression(context.CurrentObject);

        #endregion

        #region Private Instance Fields

        private readonly Func<T, TResult> expression;

        #endregion
    }
    #endregion

    #region Private Instance Fields

    private readonly PropertyOptions options;
    private readonly TypeDescriptionBuilder<T> parentTypeDescriptionBuilder;
    private string name;
    private IPropertyTypeDescriptionBuilder typeDescriptionBuilder;

    #endregion
}

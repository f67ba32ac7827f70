namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using System;
using System.Collections.Generic;

/// <summary>
/// <para>
/// Allows to build a <see cref="DataSourcePropertyTypeDescription"/> for a particular
/// <see cref="PropertyDescription"/>.
/// </para>
/// <para>
/// This type cannot be inherited.
/// </para>
/// </summary>
/// <typeparam name="TResult">
/// The type of the class within the data source type hierarchy.
/// </typeparam>
public sealed class DataSourcePropertyTypeDescriptionBuilder<TResult>
    : IPropertyTypeDescriptionBuilder where TResult : IDataSource
{
    #region Instance Initialization

    /// <summary>
    /// <para>Initializes a new <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </summary>
    /// <param name="property">
    /// <para>
    /// The <see cref="IPropertyDescriptionBuilder"/> to build a <see cref="PropertyDescription"/>
    /// for.
    /// </para>
    /// </param>
    /// <param name="value">
    /// <para>
    /// The <see cref="IPropertyValue{T}"/> to retrieve value from during publication.
    /// </para>
    /// </param>
    private DataSourcePropertyTypeDescriptionBuilder(
        IPropertyDescriptionBuilder property,
        IPropertyValue<IDataSource> value)
    {
        // Private: instances come only from CreateFrom, which wraps the caller's expression as the
        // value getter.
        ValidationHelper.IsNotNull(property, nameof(property));
        ValidationHelper.IsNotNull(value, nameof(value));
        this.property = property;
        this.value = value;
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>
    /// Sets the description of the <see cref="PropertyDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="description"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public DataSourcePropertyTypeDescriptionBuilder<TResult> WithDescription(
        LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        // The description belongs to the property, not to the data source, so it is forwarded to
        // the owning property builder.
        property.WithDescription(description);
        return this;
    }

    /// <summary>
    /// <para>Configure the <see cref="DataSourcePropertyTypeDescriptionBuilder"/>.</para>
    /// </summary>
    /// <param name="typeBuilder">
    /// <para>
    /// A <c>delegate</c> accepting a <see cref="TypeDescriptionBuilder{T}"/>, where 
    /// <c>TResult</c> from the enclosing type is the type of the built
    /// <see cref="DataSourceDescription"/>. The delegate method should configure the
    /// <see cref="TypeDescriptionBuilder{T}"/> it receives to build the <see cref="TypeDescriptionBase"/>
    /// of data source returned <see cref="EntityDescription"/> element.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="typeBuilder"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public DataSourcePropertyTypeDescriptionBuilder<TResult> As(
        Action<TypeDescriptionBuilder<TResult>> typeBuilder)
    {
        ValidationHelper.IsNotNull(typeBuilder, nameof(typeBuilder));
        // Only the delegate is stored. It runs during Build, and a later call replaces an earlier
        // one.
        this.typeBuilder = typeBuilder;
        return this;
    }

    /// <summary>
    /// <para>Configure the <see cref="DataSourceDescription"/>.</para>
    /// </summary>
    /// <param name="elementTypeBuilder">
    /// <para>
    /// A <c>delegate</c> accepting a <see cref="TypeDescriptionBuilder{T}"/>, where 
    /// <c>T</c> is the type of the element returned by the data source described by the created
    /// <see cref="TypeDescription"/>.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="elementTypeBuilder"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public DataSourcePropertyTypeDescriptionBuilder<TResult> ForEachReturns<TElement>(
        Action<TypeDescriptionBuilder<TElement>> elementTypeBuilder)
    {
        ValidationHelper.IsNotNull(elementTypeBuilder, nameof(elementTypeBuilder));
        // The typed delegate is wrapped so it can be stored without TElement. The cast holds
        // because Build creates the builder from the element type recorded on the next line.
        // Calling this again replaces both the delegate and the element type.
        this.elementTypeBuilder = type => elementTypeBuilder((TypeDescriptionBuilder<TElement>)type);
        this.elementType = typeof(TElement);
        return this;
    }

    /// <summary>
    /// <para>Configure the parameters of the <see cref="DataSourceDescription"/>.</para>
    /// </summary>
    /// <param name="parameters">
    /// <para>
    /// A <c>delegate</c> accepting a <see cref="DataSourceParametersDescriptionBuilder"/>.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para>
    /// <paramref name="parameters"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public DataSourcePropertyTypeDescriptionBuilder<TResult> WithParameters(
        Action<DataSourceParametersDescriptionBuilder> parameters)
    {
        ValidationHelper.IsNotNull(parameters, nameof(parameters));
        // Stored and run only at Build, against a new parameters builder each time.
        this.parametersBuilder = parameters;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the summary of the <see cref="PropertyDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="summary">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="summary"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public DataSourcePropertyTypeDescriptionBuilder<TResult> WithSummary(LocalizableString summary)
    {
        ValidationHelper.IsNotNull(summary, nameof(summary));
        // Summary and operation name stay on this builder and are copied into the
        // DataSourceOptions only during Build.
        this.summary = summary;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the operation name of the <see cref="PropertyDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="operationName">
    /// <para>An <see cref="string"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="operationName"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public DataSourcePropertyTypeDescriptionBuilder<TResult> WithOperationName(string operationName)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(operationName, nameof(operationName));
        this.operationName = operationName;
        return this;
    }
    #endregion

    #region IPropertyTypeDescriptionBuilder Members

    /// <summary>
    /// <para>
    /// Builds a new instance of the type derived from <see cref="PropertyTypeDescription"/>.
    /// </para>
    /// </summary>
    /// <returns>
    /// <para>A <see cref="PropertyTypeDescription"/> instance.</para>
    /// </returns>
    /// <exception cref="InvalidOperationException">
    /// <para>
    /// No element type configured. Call
    /// <see cref="DataSourcePropertyTypeDescriptionBuilder.ForEachReturns{TElement}(Action{TypeDescriptionBuilder{TElement}})"/>.
    /// </para>
    /// </exception>
    PropertyTypeDescription IPropertyTypeDescriptionBuilder.Build()
    {
        // The element type is mandatory. As and WithParameters are optional.
        if (this.elementTypeBuilder == null)
        {
            throw new InvalidOperationException(
                StringHelper.FormatCurrentUICulture(
                    FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.NoElementTypeConfiguredForDataSource,
                    this.property.Name,
                    nameof(DataSourcePropertyTypeDescriptionBuilder<TResult>.ForEachReturns)));
        }

        var options = new DataSourceOptions
        {
            OperationName = this.operationName,
            Summary = this.summary,
        };

        // The TResult builder is configured only through the As delegate. It is still built when
        // As was never called.
        var dataSourceBuilder = new TypeDescriptionBuilder<TResult>(null);

        if (this.typeBuilder != null)
        {
            this.typeBuilder(dataSourceBuilder);
        }

        // This is the description of TResult itself. It is returned alongside the data source
        // description.
        TypeDescriptionBase dataSource = ((ITypeDescriptionBuilder)dataSourceBuilder).Build();

        // TElement is known here only as a Type, so the builder is created by reflection with a
        // single null argument, like the TResult builder above. The ForEachReturns wrapper casts
        // back to TypeDescriptionBuilder of that same type.
        var elementDataSourceBuilder
            = (ITypeDescriptionBuilder)ReflectionHelper.Instantiate(
                typeof(TypeDescriptionBuilder<>).MakeGenericType(this.elementType),
                new object[] { null });

        // Runs the caller's ForEachReturns delegate against the reflected builder.
        this.elementTypeBuilder(elementDataSourceBuilder);

        TypeDescriptionBase element = elementDataSourceBuilder.Build();

        // Without WithParameters, no parameters are added to the options.
        if (this.parametersBuilder != null)
        {
            // A new parameters builder is created on every Build, so building twice does not hit
            // duplicate-declaration errors from the first run. Its errors name this property.
            var parameters = new DataSourceParametersDescriptionBuilder(property);
            this.parametersBuilder(parameters);
            options.Parameters.AddRange(parameters.Build());
        }

        // The data source description takes the property's name.
        var typeDescription = new DataSourceDescription(this.property.Name, this.value, element, options);
        return new DataSourcePropertyTypeDescription(typeDescription, dataSource);
    }

    #endregion

    #region Internal Static Methods

    /// <summary>
    /// <para>
    /// Creates a new <see cref="Publication.DataSourcePropertyTypeDescriptionBuilder"/>
    /// instance from a <see cref="IPropertyValue{T}"/> implementation.
    /// </para>
    /// </summary>
    /// <typeparam name="T">
    /// <para>
    /// The type of the object owning the property being transformed into an
    /// <see cref="DataSourceDescription"/> by the underlying
    /// <see cref="DataSourcePropertyTypeDescriptionBuilder"/>.
    /// </para>
    /// </typeparam>
    /// <param name="property">
    /// <para>
    /// The <see cref="IPropertyDescriptionBuilder"/> to build a <see cref="PropertyDescription"/>
    /// for.
    /// </para>
    /// </param>
    /// <param name="expression">
    /// <para>The expression to produce the property value.</para>
    /// </param>
    /// <returns>
    /// <para>A new <see cref="DataSourcePropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    internal static DataSourcePropertyTypeDescriptionBuilder<TResult> CreateFrom<T>(
        IPropertyDescriptionBuilder property,
        Func<IPropertyValueEvaluationContext<T>, TResult> expression)
    {
        ValidationHelper.IsNotNull(property, nameof(property));
        ValidationHelper.IsNotNull(expression, nameof(expression));

        // The expression is wrapped so that, during publication, it is evaluated against the
        // owning object and the request context.
        return new DataSourcePropertyTypeDescriptionBuilder<TResult>(
            property,
            new ExpressionToValue<T>(expression));
    }

    #endregion

    #region Private Classes

    /// <summary>
    /// <para>
    /// Converts a <see cref="Func{T, TResult}"/> into an <see cref="IPropertyValue{T}"/>
    /// implementation.
    /// </para>
    /// </summary>
    /// <typeparam name="T">
    /// <para>The type of the object evaluated by the wrapped delegate.</para>
    /// </typeparam>
    private sealed class ExpressionToValue<T> : IPropertyValue<IDataSource>
    {
        #region Instance Initialization

        /// <summary>
        /// <para>Initializes a new <see cref="ExpressionToValue"/> instance.</para>
        /// </summary>
        /// <param name="expression">
        /// <para>The expression to translate into a <see cref="IPropertyValue{T}"/>.</para>
        /// </param>
        public ExpressionToValue(Func<IPropertyValueEvaluationContext<T>, TResult> expression)
        {
            // The expression is required because GetValue invokes it unconditionally.
            ValidationHelper.IsNotNull(expression, nameof(expression));
            this.expression = expression;
        }

        #endregion

        #region IPropertyValue Members

        /// <summary>
        /// <para>Gets the value of the property represented by this instance.</para>
        /// </summary>
        /// <param name="object">
        /// <para>The object owning the represented property.</para>
        /// </param>
        /// <param name="context">
        /// <para>The <see cref="IPublicationRequestContext"/> for the current request.</para>
        /// </param>
        /// <returns>
        /// <para>A value of type <see cref="IDataSource"/>.</para>
        /// </returns>
        public IDataSource GetValue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, nameof(@object));
            ValidationHelper.IsNotNull(context, nameof(context));
            // The owner is cast to T, so an owner of another type throws InvalidCastException.
            // TResult is constrained to IDataSource, so the result converts without a cast.
            return this.expression(new PropertyValueContext<T>((T)@object, context));
        }

        #endregion

        #region Private Instance Fields

        private readonly Func<IPropertyValueEvaluationContext<T>, TResult> expression;

        #endregion
    }

    #endregion

    #region Private Instance Fields

    private readonly IPropertyDescriptionBuilder property;
    private readonly IPropertyValue<IDataSource> value;
    private Action<TypeDescriptionBuilder<TResult>> typeBuilder;
    private Action<ITypeDescriptionBuilder> elementTypeBuilder;
    private Action<DataSourceParametersDescriptionBuilder> parametersBuilder;
    private Type elementType;
    private LocalizableString summary;
    private string operationName;

    #endregion
}

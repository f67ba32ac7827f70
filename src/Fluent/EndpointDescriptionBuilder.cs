namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using System;

/// <summary>
/// <para>
/// Allows to build an <see cref="EndpointDescription"/>.
/// </para>
/// <para>
/// This type cannot be inherited.
/// </para>
/// </summary>
public sealed class EndpointDescriptionBuilder
{
    #region Instance Initialization

    /// <summary>
    /// <para>
    /// Initializes a new <see cref="EndpointDescriptionBuilder"/> instance.
    /// </para>
    /// </summary>
    /// <param name="dataSource">
    /// <para>The <see cref="IDataSource"/> behind the endpoint.</para>
    /// </param>
    /// <param name="path">
    /// <para>The endpoint path.</para>
    /// </param>
    internal EndpointDescriptionBuilder(IDataSource dataSource, string path)
    {
        ValidationHelper.IsNotNull(dataSource, nameof(dataSource));
        ValidationHelper.IsNotNullOrWhiteSpace(path, nameof(path));
        this.dataSource = dataSource;
        // Path is exposed so that EndpointLinkPropertyTypeDescriptionBuilder.To can target this
        // endpoint by its path.
        Path = path;
        // The With methods fill these options, and Build hands them to the EndpointDescription.
        this.options = new ();
    }

    #endregion

    #region Instance Properties

    /// <summary>
    /// <para>Gets endpoint path.</para>
    /// </summary>
    public string Path { get; }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>Sets the endpoint return type.</para>
    /// </summary>
    /// <param name="typeName">
    /// <para>
    /// The <see cref="Type"/> name of the type describing the element type of the
    /// <see cref="CollectionTypeDescription"/> of the endpoint which describes the element
    /// type returned by its <see cref="IDataSource"/>.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="typeName"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointDescriptionBuilder Returns(string typeName)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(typeName, nameof(typeName));
        // Only the name is stored. It is resolved through the builder context only at Build, and a
        // later Returns call replaces it.
        this.typeName = typeName;
        return this;
    }    

    /// <summary>
    /// <para>Sets the endpoint return type.</para>
    /// </summary>
    /// <typeparam name="T">
    /// <para>
    /// The <see cref="Type"/> of the element type of the
    /// <see cref="CollectionTypeDescription"/> of the endpoint which describes the element
    /// type returned by its <see cref="IDataSource"/>.
    /// </para>
    /// </typeparam>
    /// <param name="type">
    /// <para>A <see cref="TypeDescriptionBuilder{T}"/>.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="type"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointDescriptionBuilder Returns<T>(TypeDescriptionBuilder<T> type)
    {
        ValidationHelper.IsNotNull(type, nameof(type));
        // Only the type builder's name is kept. It is resolved at Build in the same way as the
        // string overload.
        this.typeName = type.Name;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the summary of the described <see cref="EndpointDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="summary">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="summary"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointDescriptionBuilder WithSummary(LocalizableString summary)
    {
        ValidationHelper.IsNotNull(summary, nameof(summary));
        // Summary, description and operation name all go into the same options instance, and each
        // call overwrites its own field.
        this.options.Summary = summary;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the description of the described <see cref="EndpointDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="description"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointDescriptionBuilder WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        this.options.Description = description;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the operation name of the described <see cref="EndpointDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="operationName">
    /// <para>A <see cref="string"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="operationName"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointDescriptionBuilder WithOperationName(string operationName)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(operationName, nameof(operationName));
        // Whitespace-only names are rejected as well as null.
        this.options.OperationName = operationName;
        return this;
    }

    /// <summary>
    /// <para>
    /// Meant to be called for an endpoint exposing a collection of entities, sets the
    /// <see cref="IIdentifiableDataSource"/> associated with the described
    /// endpoint. This optional information is meant to indicate the presence of an endpoint
    /// enabling direct access to the described endpoint underlying resource, by exposing an URI of
    /// the form <c>{identifierName}={identifier}</c>.
    /// </para>
    /// </summary>
    /// <typeparam name="T">
    /// <para>The type of the entity publicaiton type.</para>
    /// </typeparam>
    /// <param name="identifierName">
    /// <para>The endpoint absolute path.</para>
    /// </param>
    /// <param name="dataSource">
    /// <para>The endpoint associated <see cref="IIdentifiableDataSource"/>.</para>
    /// </param>
    /// <param name="identifierSelector">
    /// <para>
    /// A <see cref="Func{T, TResult}"/> used to extract entity identifier from an instance of type
    /// <typeparamref name="T"/>.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="dataSource"/> is <c>null</c>.
    /// </para>
    /// <para>- or -</para>
    /// <para>
    /// <paramref name="identifierName"/> is <c>null</c>.
    /// </para>
    /// <para>- or -</para>
    /// <para>
    /// <paramref name="identifierSelector"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointDescriptionBuilder WithIdentifiableDataSource<T>(
        IIdentifiableDataSource dataSource,
        string identifierName,
        Func<T, object> identifierSelector)
    {
        ValidationHelper.IsNotNull(dataSource, nameof(dataSource));
        ValidationHelper.IsNotNullOrWhiteSpace(identifierName, nameof(identifierName));
        // Forwards with no options delegate. A null identifierSelector is rejected when the
        // IdentifierPropertyValue is constructed.
        return this.WithIdentifiableDataSource(dataSource, identifierName, identifierSelector, null);
    }

    /// <summary>
    /// <para>
    /// Meant to be called for an endpoint exposing a collection of entities, sets the
    /// <see cref="IIdentifiableDataSource"/> associated with the described
    /// endpoint. This optional information is meant to indicate the presence of an endpoint
    /// enabling direct access to the described endpoint underlying resource, by exposing an URI of
    /// the form <c>{identifierName}={identifier}</c>.
    /// </para>
    /// </summary>
    /// <typeparam name="T">
    /// <para>The type of the entity publicaiton type.</para>
    /// </typeparam>
    /// <param name="identifierName">
    /// <para>The endpoint absolute path.</para>
    /// </param>
    /// <param name="dataSource">
    /// <para>The endpoint associated <see cref="IIdentifiableDataSource"/>.</para>
    /// </param>
    /// <param name="identifierSelector">
    /// <para>
    /// A <see cref="Func{T, TResult}"/> used to extract entity identifier from an instance of type
    /// <typeparamref name="T"/>.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="dataSource"/> is <c>null</c>.
    /// </para>
    /// <para>- or -</para>
    /// <para>
    /// <paramref name="identifierName"/> is <c>null</c>.
    /// </para>
    /// <para>- or -</para>
    /// <para>
    /// <paramref name="identifierSelector"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointDescriptionBuilder WithIdentifiableDataSource<T>(
        IIdentifiableDataSource dataSource,
        string identifierName,
        Func<T, object> identifierSelector,
        Action<IdentifiableDataSourceOptionsConfigurator> options)
    {
        ValidationHelper.IsNotNull(dataSource, nameof(dataSource));
        ValidationHelper.IsNotNullOrWhiteSpace(identifierName, nameof(identifierName));
        // Options always exist. They keep their defaults when no configurator delegate is given.
        var dataSourceOptions = new IdentifiableDataSourceOptions();

        if (options != null)
        {
            var configurator = new IdentifiableDataSourceOptionsConfigurator(dataSourceOptions);
            // The delegate runs at once, before the IdentifiableDataSource is created, so its
            // settings are already in the options passed to it.
            options(configurator);
        }

        // The endpoint holds at most one identifiable data source. A later call replaces the
        // earlier one.
        this.options.IdentifiableDataSource = new IdentifiableDataSource(
            identifierName,
            dataSource,
            new IdentifierPropertyValue<T>(identifierSelector),
            dataSourceOptions);

        return this;
    }

    #endregion

    #region Internal Instance Methods

    /// <summary>
    /// <para>Builds a new <see cref="EndpointDescription"/> instance.</para>
    /// </summary>
    /// <returns>
    /// <para>An <see cref="EndpointDescription"/> instance.</para>
    /// </returns>
    internal EndpointDescription Build(IWebServiceDescriptionBuilderContext context)
    {
        // Returns is mandatory. Without it, Build fails and names the endpoint path and the method
        // to call.
        if (this.typeName == null)
        {
            throw new InvalidOperationException(
                StringHelper.FormatCurrentUICulture(
                    FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.NoTypeConfiguredForEndpoint,
                    this.Path,
                    nameof(EndpointDescriptionBuilder.Returns)));
        }

        // The name is looked up among types already built in the context. Null means no type
        // description exists under that name.
        TypeDescription typeDescription = context.GetBuildedType(this.typeName);

        // Reached when Returns named a type that has no built description in this context.
        if (typeDescription == null)
        {
            throw new InvalidOperationException(
                StringHelper.FormatCurrentUICulture(
                    FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.EndpointTypeHaveNoTypeDescription,
                    this.Path,
                    this.typeName));
        }

        return new EndpointDescription(Path, this.dataSource, typeDescription, this.options);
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
    private sealed class IdentifierPropertyValue<T> : IPropertyValue<object>
    {
        #region Instance Initialization

        /// <summary>
        /// <para>Initializes a new <see cref="IdentifierPropertyValue"/> instance.</para>
        /// </summary>
        /// <param name="expression">
        /// <para>The expression to translate into a <see cref="IPropertyValue{T}"/>.</para>
        /// </param>
        public IdentifierPropertyValue(Func<T, object> expression)
        {
            // The selector is required because GetValue invokes it unconditionally.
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
        /// <para>The identifier of <paramref name="object"/>.</para>
        /// </returns>
        public object GetValue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, nameof(@object));
            ValidationHelper.IsNotNull(context, nameof(context));
            // The selector receives only the owner, cast to T. An owner of another type throws
            // InvalidCastException.
            return this.expression((T)@object);
        }

        #endregion

        #region Private Instance Fields

        private readonly Func<T, object> expression;

        #endregion
    }

    #endregion

    #region Private Instance Fields

    private readonly IDataSource dataSource;
    private readonly EndpointOptions options;
    private string typeName;

    #endregion
}

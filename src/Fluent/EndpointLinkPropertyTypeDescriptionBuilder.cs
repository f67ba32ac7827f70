namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using System;

/// <summary>
/// <para>
/// Allows to build a <see cref="EndpointLinkPropertyTypeDescription"/> for a particular
/// <see cref="PropertyDescription"/>.
/// </para>
/// <para>
/// This type cannot be inherited.
/// </para>
/// </summary>
public sealed class EndpointLinkPropertyTypeDescriptionBuilder
    : IPropertyTypeDescriptionBuilder
{
    #region Instance Initialization

    /// <summary>
    /// <para>Initializes a new <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/> instance.</para>
    /// </summary>
    /// <param name="property">
    /// <para>
    /// The <see cref="IPropertyDescriptionBuilder"/> to build a <see cref="PropertyDescription"/>
    /// for.
    /// </para>
    /// </param>
    /// <param name="identifierValue">
    /// <para>
    /// The <see cref="IPropertyValue{T}"/> to retrieve value from during publication.
    /// </para>
    /// </param>
    private EndpointLinkPropertyTypeDescriptionBuilder(
        IPropertyDescriptionBuilder property,
        IPropertyValue<object> identifierValue)
    {
        // Private: instances come only from CreateFrom, which wraps the caller's expression as the
        // identifier getter.
        ValidationHelper.IsNotNull(property, nameof(property));
        ValidationHelper.IsNotNull(identifierValue, nameof(identifierValue));
        this.property = property;
        this.identifierValue = identifierValue;
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>
    /// Sets the description of the <see cref="EndpointLinkPropertyTypeDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="description"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointLinkPropertyTypeDescriptionBuilder WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        // The description belongs to the property, so it is forwarded to the owning property
        // builder.
        property.WithDescription(description);
        return this;
    }

    /// <summary>
    /// <para>
    /// Configures the described <see cref="PropertyDescription"/> to link to the element of a
    /// collection described by an <see cref="EndpointDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="endpoint">
    /// <para>
    /// An <see cref="EndpointDescriptionBuilder"/> for building the <see cref="EndpointDescription"/>
    /// to link to.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="endpoint"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointLinkPropertyTypeDescriptionBuilder To(EndpointDescriptionBuilder endpoint)
    {
        ValidationHelper.IsNotNull(endpoint, nameof(endpoint));
        // Only the endpoint's Path is kept, taken as that builder exposes it. The endpoint builder
        // itself is not referenced afterwards.
        this.endpointPath = endpoint.Path;
        return this;
    }

    /// <summary>
    /// <para>
    /// Configures the described <see cref="PropertyDescription"/> to link to the element of a
    /// collection described by an <see cref="EndpointDescription"/>.
    /// </para>
    /// </summary>
    /// <param name="path">
    /// <para>
    /// <para>The <see cref="EndpointDescription"/> URI path.</para>
    /// </para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="path"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public EndpointLinkPropertyTypeDescriptionBuilder To(string path)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(path, nameof(path));
        // The path passes through UriHelper.AddEndSlashIfNeed, so the stored value is that
        // helper's output rather than the caller's string.
        path = UriHelper.AddEndSlashIfNeed(path);
        // A later To call, of either overload, replaces the earlier target.
        this.endpointPath = path;
        return this;
    }

    #endregion

    #region IPropertyTypeDescriptionBuilder Members

    /// <summary>
    /// <para>
    /// Builds a new <see cref="PropertyTypeDescription"/> instance.
    /// </para>
    /// </summary>
    /// <returns>
    /// <para>A <see cref="PropertyTypeDescription"/> instance.</para>
    /// </returns>
    PropertyTypeDescription IPropertyTypeDescriptionBuilder.Build()
    {
        // A target endpoint is mandatory. Without a To call, Build fails and names the property.
        if (this.endpointPath == null)
        {
            throw new InvalidOperationException(
                StringHelper.FormatCurrentUICulture(
                    FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.NoEndpointConfiguredForEndpointLink,
                    this.property.Name));
        }

        // The link holds only the identifier getter and the target path. The property's
        // description stays on the property builder.
        return new EndpointLinkPropertyTypeDescription(this.identifierValue, this.endpointPath);
    }

    #endregion

    #region Internal Static Methods

    /// <summary>
    /// <para>
    /// Creates a new <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/>
    /// instance from a <see cref="IPropertyValue{T}"/> implementation.
    /// </para>
    /// </summary>
    /// <typeparam name="T">
    /// <para>
    /// The type of the object owning the property being transformed into an
    /// <see cref="EndpointLinkPropertyTypeDescription"/> by the underlying
    /// <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/>.
    /// </para>
    /// </typeparam>
    /// <typeparam name="TIdentifier">
    /// <para>
    /// The type of the object identifier. Currently only string and numeric types are supported.
    /// </para>
    /// </typeparam>
    /// <param name="property">
    /// <para>
    /// The <see cref="IPropertyDescriptionBuilder"/> to build a <see cref="PropertyDescription"/>
    /// for.
    /// </para>
    /// </param>
    /// <param name="expression">
    /// <para>The expression to produce property value.</para>
    /// </param>
    /// <returns>
    /// <para>A new <see cref="EndpointLinkPropertyTypeDescriptionBuilder"/> instance.</para>
    /// </returns>
    internal static EndpointLinkPropertyTypeDescriptionBuilder CreateFrom<T, TIdentifier>(
        IPropertyDescriptionBuilder property,
        Func<IPropertyValueEvaluationContext<T>, TIdentifier> expression)
    {
        ValidationHelper.IsNotNull(property, nameof(property));
        ValidationHelper.IsNotNull(expression, nameof(expression));

        // The typed expression is wrapped so the link can read the identifier from an untyped
        // owner during publication.
        return new EndpointLinkPropertyTypeDescriptionBuilder(
            property,
            new ExpressionToValue<T, TIdentifier>(expression));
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
    private sealed class ExpressionToValue<T, TIdentifier> : IPropertyValue<object>
    {
        #region Instance Initialization

        /// <summary>
        /// <para>Initializes a new <see cref="ExpressionToValue"/> instance.</para>
        /// </summary>
        /// <param name="expression">
        /// <para>The expression to translate into a <see cref="IPropertyValue{T}"/>.</para>
        /// </param>
        public ExpressionToValue(Func<IPropertyValueEvaluationContext<T>, TIdentifier> expression)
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
        /// <para>The identifier of the linked object.</para>
        /// </returns>
        public object GetValue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, nameof(@object));
            ValidationHelper.IsNotNull(context, nameof(context));
            // The owner is cast to T, so an owner of another type throws InvalidCastException. A
            // value-type TIdentifier is boxed into the returned object.
            return this.expression(new PropertyValueContext<T>((T)@object, context));
        }

        #endregion

        #region Private Instance Fields

        private readonly Func<IPropertyValueEvaluationContext<T>, TIdentifier> expression;

        #endregion
    }

    #endregion

    #region Private Instance Fields

    private readonly IPropertyDescriptionBuilder property;
    private readonly IPropertyValue<object> identifierValue;
    private string endpointPath;

    #endregion
}

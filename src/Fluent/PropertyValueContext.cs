namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using System;

/// <summary>
/// <para>
/// Represents an evaluation context passed as a "this" parameter into various external
/// property value retrieving methods.
/// </para>
/// </summary>
internal sealed class PropertyValueContext<T> : IPropertyValueEvaluationContext<T>
{
    #region Instance Initialization

    /// <summary>
    /// <para>
    /// Initializes a new <see cref="PropertyValueContext"/> instance.
    /// </para>
    /// </summary>
    /// <param name="object">
    /// <para>The object being evaluated.</para>
    /// </param>
    /// <param name="context">
    /// <para>The publication request context.</para>
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="context"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public PropertyValueContext(
        T @object,
        IPublicationRequestContext context)
    {
        // Only the request context is required. The current object is stored as given; callers in
        // this namespace check it for null first.
        ValidationHelper.IsNotNull(context, nameof(context));
        this.CurrentObject = @object;
        this.context = context;
    }

    #endregion

    #region IPropertyValueEvaluationContext Properties

    /// <summary>
    /// <para>Gets the object being evaluated.</para>
    /// </summary>
    public T CurrentObject { get; }

    #endregion

    #region IServiceProvider Members

    /// <summary>
    /// <para>Gets the service object of the specified type..</para>
    /// </summary>
    /// <param name="serviceType">
    /// <para>An object that specifies the type of service object to get.</para>
    /// </param>
    /// <returns>
    /// <para>A service object of type <paramref name="serviceType"/>. -or- null if
    /// there is no service object of type <paramref name="serviceType"/>.</para>
    /// </returns>
    public object GetService(Type serviceType)
        => this.context.GetService(serviceType);

    #endregion

    #region Private Instance Fields

    /// <summary>
    /// Service lookups are forwarded to this publication request context.
    /// </summary>
    private readonly IPublicationRequestContext context;

    #endregion
}

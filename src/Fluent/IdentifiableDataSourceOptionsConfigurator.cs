namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

/// <summary>
/// <para>
/// Configures options associated to a <see cref="IIdentifiableDataSource"/>.
/// </para>
/// <para>This type cannot be inherited.</para>
/// </summary>
public sealed class IdentifiableDataSourceOptionsConfigurator
{
    #region Internal Instance Initialization

    /// <summary>
    /// <para>
    /// Initializes a new <see cref="IdentifiableDataSourceOptionsConfigurator"/> instance.
    /// </para>
    /// </summary>
    /// <param name="options">
    /// <para>The options to configure.</para>
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="options"/> is <c>null</c>.
    /// </para>
    /// </exception>
    internal IdentifiableDataSourceOptionsConfigurator(IdentifiableDataSourceOptions options)
    {
        // The configurator writes straight into the options it is given.
        // EndpointDescriptionBuilder passes the same instance it then stores, so settings made in
        // the delegate take effect.
        ValidationHelper.IsNotNull(options, nameof(options));
        this.options = options;
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>
    /// Sets the summary of the described <see cref="IIdentifiableDataSource"/>.
    /// </para>
    /// </summary>
    /// <param name="summary">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="IdentifiableDataSourceOptionsConfigurator"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="summary"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public IdentifiableDataSourceOptionsConfigurator WithSummary(LocalizableString summary)
    {
        ValidationHelper.IsNotNull(summary, nameof(summary));
        // Each setter overwrites its field, so the last call wins.
        this.options.Summary = summary;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the description of the described <see cref="IIdentifiableDataSource"/>.
    /// </para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="IdentifiableDataSourceOptionsConfigurator"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="description"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public IdentifiableDataSourceOptionsConfigurator WithDescription(LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        // This describes the data source. The identifier has its own description, set by
        // WithIdentifierDescription.
        this.options.Description = description;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the identifier description of the described <see cref="IIdentifiableDataSource"/>.
    /// </para>
    /// </summary>
    /// <param name="description">
    /// <para>A <see cref="LocalizableString"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="IdentifiableDataSourceOptionsConfigurator"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="description"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public IdentifiableDataSourceOptionsConfigurator WithIdentifierDescription(
        LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        // Kept separate from the data source description so the identifier can be documented on
        // its own.
        this.options.IdentifierDescription = description;
        return this;
    }

    /// <summary>
    /// <para>
    /// Sets the operation name of the described <see cref="IIdentifiableDataSource"/>.
    /// </para>
    /// </summary>
    /// <param name="operationName">
    /// <para>A <see cref="string"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para>This <see cref="IdentifiableDataSourceOptionsConfigurator"/> instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="operationName"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public IdentifiableDataSourceOptionsConfigurator WithOperationName(string operationName)
    {
        // Whitespace-only names are rejected as well as null.
        ValidationHelper.IsNotNullOrWhiteSpace(operationName, nameof(operationName));
        this.options.OperationName = operationName;
        return this;
    }

    #endregion

    #region Private Instance Fields

    private readonly IdentifiableDataSourceOptions options;

    #endregion
}

namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// <para>Allows building a WebServiceDescription instance.</para>
/// <para>This type cannot be inherited.</para>
/// </summary>
public sealed class PublicationWebServiceBuilder : IPublicationWebServiceBuilder

{
    #region Public Instance Initialization

    /// <summary>
    /// <para>Initializes a new <see cref="PublicationWebServiceBuilder"/> instance.</para>
    /// </summary>
    /// <param name="serviceProvider">
    /// <para>The service provider.</para>
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para>
    /// <paramref name="serviceProvider"/> is <c>null</c>.
    /// </para>
    /// </exception>
    public PublicationWebServiceBuilder(IServiceProvider serviceProvider)
    {
        ValidationHelper.IsNotNull(serviceProvider, nameof(serviceProvider));
        this.serviceProvider = serviceProvider;
        // A list preserves registration order, which is the order Build runs the configurators.
        this.configurators = new List<IPublicationWebServiceConfigurator>();
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>Builds a <see cref="WebServiceDescription"/> instance.</para>
    /// </summary>
    /// <returns>
    /// <para>A <see cref="WebServiceDescription"/> instance.</para>
    /// </returns>
    public WebServiceDescription Build()
    {
        // A new description builder and context are created on every Build, so repeated builds
        // start from scratch and share no state.
        var builder = new WebServiceDescriptionBuilder();
        var context = new PublicationWebServiceBuilderContext(this.serviceProvider, builder);

        // All configurators share one context and run in registration order, so a later one can
        // rely on what earlier ones declared in it.
        foreach (IPublicationWebServiceConfigurator configurator in this.configurators)
        {
            configurator.Configure(context);
        }

        return builder.Build();
    }

    /// <summary>
    /// <para>
    /// Registers a new <see cref="IPublicationWebServiceConfigurator"/> used to build the
    /// built <see cref="WebServiceDescription"/> results.
    /// </para>
    /// </summary>
    /// <param name="configurator">
    /// <para>The <see cref="IPublicationWebServiceConfigurator"/> to register.</para>
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para>
    /// <paramref name="configurator"/> is already registered.
    /// </para>
    /// </exception>
    public void Register(IPublicationWebServiceConfigurator configurator)
    {
        ValidationHelper.IsNotNull(configurator, nameof(configurator));

        // List.Contains uses the default equality comparer, so an instance equal to a registered
        // one by Equals also counts as already registered.
        if (this.configurators.Contains(configurator))
        {
            // The resource message takes no arguments, so it is used unformatted.
            throw new ArgumentException(
                FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.PublicationWebServiceConfiguratorAlreadyRegistered,
                nameof(configurator));
        }

        this.configurators.Add(configurator);
    }

    #endregion

    #region Private Instance Fields

    private readonly IServiceProvider serviceProvider;
    private readonly IList<IPublicationWebServiceConfigurator> configurators;

    #endregion
}

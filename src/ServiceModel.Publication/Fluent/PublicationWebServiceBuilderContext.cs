/*
 * Pairs a web service builder with a service provider so that configurators receive both through
 * one object. Service lookups go straight to the wrapped provider.
 */
using FendaVia.Em2s.Core.Common.Validation;

namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

internal sealed class PublicationWebServiceBuilderContext : IPublicationWebServiceBuilderContext
{
    private readonly IServiceProvider serviceProvider;

    public PublicationWebServiceBuilderContext(
        IServiceProvider serviceProvider,
        WebServiceDescriptionBuilder webService
    )
    {
        // Both arguments are checked in the constructor so that later members can use them without
        // null checks.
        ValidationHelper.IsNotNull(serviceProvider, nameof(serviceProvider));
        ValidationHelper.IsNotNull(webService, nameof(webService));

        this.serviceProvider = serviceProvider;
        WebService = webService;
    }

    public WebServiceDescriptionBuilder WebService { get; }

    public object? GetService(Type serviceType)
    {
        return serviceProvider.GetService(serviceType);
    }
}

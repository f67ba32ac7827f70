/*
 * Context handed to configurators that carries the web service builder and supports service
 * lookup.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public interface IPublicationWebServiceBuilderContext : IServiceProvider
{
    WebServiceDescriptionBuilder WebService { get; }
}

/*
 * Contract for registering configurators and building the resulting web service description.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public interface IPublicationWebServiceBuilder
{
    void Register(IPublicationWebServiceConfigurator configurator);

    WebServiceDescription Build();
}

/*
 * Callback contract through which code adds settings to the web service builder context.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public interface IPublicationWebServiceConfigurator
{
    void Configure(IPublicationWebServiceBuilderContext context);
}

/*
 * Exposes the localizable description and summary text of a published endpoint.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IEndpointDescription
{
    LocalizableString Description { get; }

    LocalizableString Summary { get; }
}

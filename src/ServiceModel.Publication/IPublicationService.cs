/*
 * Lists public entities asynchronously, with an optional hierarchy name that may be null.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IPublicationService
{
    Task<IEnumerable<PublicEntity>> GetAllEntitiesAsync(string? hierarchyName);
}

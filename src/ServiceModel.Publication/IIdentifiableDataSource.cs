/*
 * Looks up a single item by string id for a request, and the result may be null.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IIdentifiableDataSource
{
    Task<object?> GetDataAsync(
        IPublicationRequestContext context,
        string id,
        CancellationToken cancellationToken = default);
}

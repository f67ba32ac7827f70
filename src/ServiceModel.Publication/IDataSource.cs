/*
 * Asynchronous source of the untyped item collection that an endpoint publishes for a request.
 */
using System.Collections;

namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IDataSource
{
    Task<IEnumerable> GetDataAsync(
        IPublicationRequestContext context,
        CancellationToken cancellationToken = default);
}

/*
 * Asynchronously turns a publication request into a publication response, with cancellation
 * support.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IPublicationRequestManager
{
    Task<PublicationResponse> GetAsync(
        PublicationRequest request,
        CancellationToken cancellationToken = default);
}

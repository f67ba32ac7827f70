namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// Represents an entity published by an <see cref="IPublicationService"/>.
/// </summary>
public class PublicEntity
{
}

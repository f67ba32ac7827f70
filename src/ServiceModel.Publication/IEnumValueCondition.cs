/*
 * Predicate that decides, for each object and request, whether an enum value applies.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IEnumValueCondition
{
    bool IsTrue(object @object, IPublicationRequestContext context);
}

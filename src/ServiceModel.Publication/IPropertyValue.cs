/*
 * Reads a property's value from an object within a request context.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IPropertyValue<out TResult>
{
    TResult GetValue(object @object, IPublicationRequestContext context);
}

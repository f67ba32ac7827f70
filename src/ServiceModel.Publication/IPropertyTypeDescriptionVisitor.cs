/*
 * Visitor over the four property type description kinds shown, letting callers compute a result
 * for each kind without type checks.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IPropertyTypeDescriptionVisitor<out TResult>
{
    TResult Visit(CollectionPropertyTypeDescription collection);

    TResult Visit(DataSourcePropertyTypeDescription dataSource);

    TResult Visit(EndpointLinkPropertyTypeDescription endpointLink);

    TResult Visit(SimplePropertyTypeDescription property);
}

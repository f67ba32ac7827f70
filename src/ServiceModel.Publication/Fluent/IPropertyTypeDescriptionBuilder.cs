/*
 * Internal contract for builders that turn fluent settings into a property type description.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

interface IPropertyTypeDescriptionBuilder
{
    PropertyTypeDescription Build();
}

/*
 * Contract for builders that produce one finished enum value description.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

interface IEnumValueDescriptionBuilder
{
    EnumValueDescription Build();
}

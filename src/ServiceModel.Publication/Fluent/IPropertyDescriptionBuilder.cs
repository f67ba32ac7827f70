/*
 * Property builder contract that exposes the name, sets a description and builds the result.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

interface IPropertyDescriptionBuilder
{
    string Name { get; }

    PropertyDescription Build();

    IPropertyDescriptionBuilder WithDescription(LocalizableString description);
}

/*
 * Internal contract for type builders to set a description and build the type description.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

interface ITypeDescriptionBuilder
{
    TypeDescriptionBase Build();

    ITypeDescriptionBuilder WithDescription(LocalizableString description);
}

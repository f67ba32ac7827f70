/*
 * Lets endpoint builders find type descriptions that are already built, by name, with null meaning
 * none.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public interface IWebServiceDescriptionBuilderContext
{
    TypeDescription? GetBuildedType(string name);
}

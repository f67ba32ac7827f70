/*
 * Read-only view of built type descriptions, indexed by name, used while endpoints are built.
 * Unknown names give null instead of an exception.
 */
using FendaVia.Em2s.Core.Common.Validation;

namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

internal sealed class WebServiceDescriptionBuilderContext : IWebServiceDescriptionBuilderContext
{
    private readonly IReadOnlyDictionary<string, TypeDescription> types;

    public WebServiceDescriptionBuilderContext(IEnumerable<TypeDescription> types)
    {
        ValidationHelper.AllItemsAreNotNull(types, nameof(types));

        // A repeated type name throws here, from ToDictionary.
        this.types = types.ToDictionary(type => type.Name);
    }

    public TypeDescription? GetBuildedType(string name)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));

        types.TryGetValue(name, out var type);
        return type;
    }
}

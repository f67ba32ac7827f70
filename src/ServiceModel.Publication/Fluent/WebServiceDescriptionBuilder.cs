/*
 * Root of the fluent API. It gathers service-level options, endpoints keyed by path and type
 * builders keyed by CLR type, then builds a WebServiceDescription. Build first builds every
 * registered type, then gives those types to each endpoint through a context that looks them up by
 * name. Endpoints can therefore refer to types declared anywhere in the configuration, whatever
 * the call order.
 */
using FendaVia.Em2s.Core.Common.Validation;

namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public sealed class WebServiceDescriptionBuilder
{
    private readonly IList<EndpointDescriptionBuilder> endpoints;
    /// <summary>
    /// Holds one builder per CLR type, and a different name given later for the same type is
    /// ignored.
    /// </summary>
    private readonly IDictionary<Type, ITypeDescriptionBuilder> types;
    private readonly WebServiceDescriptionOptions options;

    public WebServiceDescriptionBuilder()
    {
        endpoints = new List<EndpointDescriptionBuilder>();
        types = new Dictionary<Type, ITypeDescriptionBuilder>();
        options = new WebServiceDescriptionOptions();
    }

    public WebServiceDescriptionBuilder WithVersion(string version)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(version, nameof(version));

        options.Version = version;
        return this;
    }

    public WebServiceDescriptionBuilder WithTitle(LocalizableString title)
    {
        options.Title = title;
        return this;
    }

    public WebServiceDescriptionBuilder WithDescription(LocalizableString description)
    {
        options.Description = description;
        return this;
    }

    public WebServiceDescriptionBuilder WithContact(string name, string email)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
        ValidationHelper.IsNotNullOrWhiteSpace(email, nameof(email));

        options.Contact = new WebServiceContact(name, email);
        return this;
    }

    public EndpointDescriptionBuilder Publish(IDataSource dataSource, string path)
    {
        ValidationHelper.IsNotNull(dataSource, nameof(dataSource));
        ValidationHelper.IsNotNull(path, nameof(path));

        // The duplicate check compares the normalized path with plain case-sensitive string
        // equality, so two spellings that normalize to the same path are rejected.
        path = UriHelper.AddEndSlashIfNeed(path);

        if (endpoints.Any(endpoint => endpoint.Path == path))
            throw new ArgumentException(
                PublicationFluentResources.EndpointPathAlreadyUsed.FormatCurrentUICulture(path),
                nameof(path));

        var endpoint = new EndpointDescriptionBuilder(dataSource, path);
        endpoints.Add(endpoint);

        return endpoint;
    }

    public TypeDescriptionBuilder<T> TypeFrom<T>(string name)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));

        // The existing builder for T is returned even when the name differs, so the first name
        // wins.
        if (types.TryGetValue(typeof(T), out var type))
            return (TypeDescriptionBuilder<T>) type;

        var builder = new TypeDescriptionBuilder<T>(name);
        types.Add(typeof(T), builder);

        return builder;
    }

    public void TypeFrom<T>(string name, ITypeDescriptionConfiguration<T> configuration)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
        ValidationHelper.IsNotNull(configuration, nameof(configuration));

        // Unlike the other overload, this one skips an already registered T completely, and its
        // Configure is then never called.
        if (!types.TryGetValue(typeof(T), out var type))
        {
            var builder = new TypeDescriptionBuilder<T>(name);
            types.Add(typeof(T), builder);

            configuration.Configure(builder);
        }
    }

    public WebServiceDescription Build()
    {
        // ToDictionary runs each type builder's Build. Types are built before endpoints so that
        // the context can resolve them.
        var buildedTypesMap = types
            .ToDictionary(
                type => type.Key,
                type => (TypeDescription) type.Value.Build());

        // The context indexes types by name. Two CLR types registered under the same name make its
        // ToDictionary throw ArgumentException.
        var context = new WebServiceDescriptionBuilderContext(buildedTypesMap.Values);
        var endpointList = new List<EndpointDescription>();

        foreach (var endpoint in endpoints)
            endpointList.Add(endpoint.Build(context));

        return new WebServiceDescription(endpointList, buildedTypesMap.Values.ToArray(), options);
    }
}

/*
 * Builds a small catalog web service description for tests, publishing suppliers and products from
 * fixed in-memory arrays. CatalogConfigurator declares the types, properties and endpoints, and
 * Build runs it through a PublicationWebServiceBuilder to produce the WebServiceDescription.
 * ListDataSource serves both the full list and single-item lookups, while PricesDataSource filters
 * one product's prices by the request's currency parameter.
 */
using System.Collections;
using FendaVia.Em2s.ServiceModel.Publication.Fluent;
using Microsoft.Extensions.DependencyInjection;

namespace FendaVia.Em2s.ServiceModel.Publication.Tests;

public sealed record Supplier(string Id, string Name);

public sealed record Price(string Currency, double Value);

public sealed record Product(string Id, string Name, int Stock, string[] Tags, string SupplierId, Price[] Prices);

/// <summary>An in-memory data source over a few objects, found by their identifier.</summary>
public sealed class ListDataSource<T>(IReadOnlyList<T> items, Func<T, string> identifier)
    : IDataSource, IIdentifiableDataSource
{
    public Task<IEnumerable> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default)
        => Task.FromResult<IEnumerable>(items);

    /// <summary>
    /// Matches identifiers with ordinal string equality and takes the first match, so an unknown id
    /// such as "p3" yields null.
    /// </summary>
    public Task<object?> GetDataAsync(IPublicationRequestContext context, string id, CancellationToken cancellationToken = default)
        => Task.FromResult<object?>(items.FirstOrDefault(item => identifier(item) == id));
}

/// <summary>The prices of a product in the currency that the request asks for.</summary>
public sealed class PricesDataSource(Product product) : IDataSource
{
    /// <summary>
    /// Keeps only prices whose currency equals the request's "currency" parameter,
    /// case-sensitively; when the parameter is absent the indexer gives null and no price matches.
    /// For p1 with currency=EUR this yields the single price 40.
    /// </summary>
    public Task<IEnumerable> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default)
        => Task.FromResult<IEnumerable>(product.Prices.Where(price => price.Currency == context.Parameters["currency"]));
}

/// <summary>Publishes suppliers and products, using each kind of property.</summary>
public sealed class CatalogConfigurator : IPublicationWebServiceConfigurator
{
    /// <summary>
    /// p1 has stock 3 and p2 stock 0, so each availability value is reached by one product; both
    /// point to supplier s1.
    /// </summary>
    public static readonly Product[] Products =
    [
        new("p1", "Chair", 3, ["wood", "seat"], "s1", [new("EUR", 40), new("USD", 45)]),
        new("p2", "Table", 0, ["wood"], "s1", [new("EUR", 120)]),
    ];

    public static readonly Supplier[] Suppliers = [new("s1", "Woodworks")];

    public void Configure(IPublicationWebServiceBuilderContext context)
    {
        var webService = context.WebService
            .WithTitle(new LocalizableString("Catalog"))
            .WithVersion("2.0.0")
            .WithContact("Sales", "sales@example.org");

        var supplier = webService.TypeFrom<Supplier>("Supplier");
        supplier.Property("name").BindTo(s => s.Name);

        // The same instance backs the collection endpoint and the lookup by identifier.
        var suppliers = new ListDataSource<Supplier>(Suppliers, s => s.Id);
        var supplierEndpoint = webService.Publish(suppliers, "suppliers")
            .Returns(supplier)
            .WithIdentifiableDataSource<Supplier>(suppliers, "supplierId", s => s.Id);

        var product = webService.TypeFrom<Product>("Product");
        product.Property("name").BindTo(p => p.Name).WithExample("Chair");
        // Stock 3 maps to InStock and 0 to OutOfStock; a negative stock satisfies neither
        // condition.
        product.Property("availability").BindTo(p => p.Stock).ReturnsEnum(availability =>
        {
            availability.Enum("InStock").When(stock => stock > 0);
            availability.Enum("OutOfStock").When(stock => stock == 0);
        });
        product.Property("tags").BindToCollection(p => p.Tags);
        product.Property("supplier").EndpointLink(p => p.SupplierId).To(supplierEndpoint);
        product.Property("prices").BindToDataSource(p => new PricesDataSource(p))
            .ForEachReturns<Price>(price => price.Property("value").BindTo(p => p.Value))
            .WithParameters(parameters =>
            {
                parameters.Declare<string>("currency").IsRequired();
                parameters.Declare<int>("limit");
            });

        var products = new ListDataSource<Product>(Products, p => p.Id);
        webService.Publish(products, "products")
            .Returns(product)
            .WithOperationName("ListProducts")
            .WithIdentifiableDataSource<Product>(products, "id", p => p.Id);
    }

    /// <summary>Builds the description as the program does, through the registered configurator.</summary>
    public static WebServiceDescription Build()
    {
        // The service provider comes from an empty ServiceCollection, so it supplies no registered
        // services.
        var builder = new PublicationWebServiceBuilder(new ServiceCollection().BuildServiceProvider());
        builder.Register(new CatalogConfigurator());
        return builder.Build();
    }
}

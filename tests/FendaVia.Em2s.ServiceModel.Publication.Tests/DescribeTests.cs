/*
 * Tests that configurators registered on a PublicationWebServiceBuilder produce a
 * WebServiceDescription, and that building rejects faulty configurations. The first test builds
 * the shared catalog description, checks its title, contact, types, endpoints and data sources,
 * and then projects a product into JSON through a request context. The second test runs each
 * faulty setup through the private Build helper and expects the error message to name the
 * offending path, type, enum member or parameter. That helper wraps a lambda in
 * DelegateConfigurator, registers it on a fresh builder and builds.
 */
using System.Collections.Specialized;
using FendaVia.Em2s.ServiceModel.Publication.Fluent;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FendaVia.Em2s.ServiceModel.Publication.Tests;

public class DescribeTests
{
    [Fact]
    public void Build_RunsTheConfiguratorsIntoADescriptionThatProjectsObjects()
    {
        var description = CatalogConfigurator.Build();

        Assert.Equal("Catalog", description.Title.Value);
        Assert.Equal("sales@example.org", description.Contact.Email);
        // Order() keeps the check independent of the order in which the types are declared.
        Assert.Equal(["Product", "Supplier"], description.Types.Select(t => t.Name).Order());
        var products = description.Endpoints.Single(e => e.Path == "products/");
        Assert.Equal("ListProducts", products.OperationName);
        Assert.Equal("id", products.IdentifiableDataSource.IdentifierName);
        var prices = Assert.Single(products.DataSources);
        Assert.Equal("GetProductPrices", prices.OperationName);
        // The parameters are expected in declaration order, with the first required and the second
        // optional.
        Assert.Equal([true, false], prices.DataSource.Parameters.Select(p => p.IsRequired));

        var context = new PublicationRequestContext(
            new Uri("http://127.0.0.1/api/"),
            new Uri("http://127.0.0.1/api/products/p1/"),
            new NameValueCollection(),
            new ServiceCollection().BuildServiceProvider());
        // The supplier reference is expected as a bare URI string, while the prices data source is
        // expected as an object whose href sits under the product's URI.
        var projected = products.Type.Project(CatalogConfigurator.Products[0], context);

        // The projected JSON is passed as the failure message so a mismatch shows the actual
        // output.
        Assert.True(JToken.DeepEquals(
            JObject.Parse("""
                {
                  "name": "Chair",
                  "availability": "InStock",
                  "tags": ["wood", "seat"],
                  "supplier": "http://127.0.0.1/api/suppliers/s1/",
                  "prices": { "href": "http://127.0.0.1/api/products/p1/prices/" }
                }
                """),
            projected), projected.ToString());

        // The enum member is declared with no condition, and the first supplier is still expected
        // to project "color" as "Red".
        var unconditioned = Build(w => w.TypeFrom<Supplier>("Supplier").Property("color").BindTo(s => s.Name)
            .ReturnsEnum(color => color.Enum("Red")));
        Assert.Equal("Red", (string) unconditioned.Types.Single().Project(CatalogConfigurator.Suppliers[0], context)["color"]);
    }

    [Fact]
    public void Build_ReportsEachDescriptionErrorWithTheOffendingName()
    {
        // An empty list is enough here, because every case below fails while building, before any
        // data is read.
        var dataSource = new ListDataSource<Supplier>([], s => s.Id);

        // Publishing without a return type is expected to fail, and the message should show the
        // path with a trailing slash, so "things" is reported as "things/".
        Assert.Contains("things/", Assert.Throws<InvalidOperationException>(() => Build(w =>
            w.Publish(dataSource, "things"))).Message);
        Assert.Contains("Ghost", Assert.Throws<InvalidOperationException>(() => Build(w =>
            w.Publish(dataSource, "things").Returns("Ghost"))).Message);
        // "things" and "things/" are expected to count as the same path, so the second Publish is
        // rejected as a duplicate.
        Assert.Contains("things/", Assert.Throws<ArgumentException>(() => Build(w =>
        {
            w.Publish(dataSource, "things");
            w.Publish(dataSource, "things/");
        })).Message);
        Assert.Contains("Red", Assert.Throws<ArgumentException>(() => Build(w =>
            w.TypeFrom<Supplier>("Supplier").Property("color").BindTo(s => s.Name).ReturnsEnum(color =>
            {
                color.Enum("Red");
                color.Enum("Red");
            }))).Message);
        // Declaring a data source parameter of type Supplier is expected to be rejected with a
        // message naming "filter".
        Assert.Contains("filter", Assert.Throws<ArgumentException>(() => Build(w =>
            w.TypeFrom<Product>("Product").Property("prices").BindToDataSource(p => new PricesDataSource(p))
                .ForEachReturns<Price>(price => { })
                .WithParameters(parameters => parameters.Declare<Supplier>("filter")))).Message);

        var builder = new PublicationWebServiceBuilder(new ServiceCollection().BuildServiceProvider());
        var configurator = new CatalogConfigurator();
        builder.Register(configurator);
        // Registering the same configurator instance a second time is expected to fail against the
        // "configurator" parameter.
        var error = Assert.Throws<ArgumentException>(() => builder.Register(configurator));
        Assert.Equal("configurator", error.ParamName);
        Assert.Contains("already registered", error.Message);
    }

    /// <summary>
    /// Builds a description from a single lambda, using a builder with an empty service provider.
    /// </summary>
    private static WebServiceDescription Build(Action<WebServiceDescriptionBuilder> configure)
    {
        var builder = new PublicationWebServiceBuilder(new ServiceCollection().BuildServiceProvider());
        builder.Register(new DelegateConfigurator(configure));
        return builder.Build();
    }

    /// <summary>
    /// Adapts a lambda into a configurator so each test case can act directly on the WebService
    /// description builder.
    /// </summary>
    private sealed class DelegateConfigurator(Action<WebServiceDescriptionBuilder> configure)
        : IPublicationWebServiceConfigurator
    {
        public void Configure(IPublicationWebServiceBuilderContext context) => configure(context.WebService);
    }
}

/*
 * Generates a Swagger document from the catalog description with an explicit base address, and
 * checks its paths, operation ids, parameters, responses and type definitions.
 */
using FendaVia.Em2s.ServiceModel.Publication.Swagger;
using NJsonSchema;
using Xunit;

namespace FendaVia.Em2s.ServiceModel.Publication.Tests;

public class DocumentTests
{
    [Fact]
    public void Generate_DocumentsEachEndpointOperationAndType()
    {
        var document = new SwaggerPublicationDocumentationGenerator().Generate(
            CatalogConfigurator.Build(),
            new SwaggerPublicationDocumentationGeneratorOptions(new Uri("http://127.0.0.1:5000/api/")));

        // Item paths are expected to use each data source's identifier name as the placeholder,
        // {id} for products and {supplierId} for suppliers, alongside /datasamples and /entities.
        Assert.Equal(
            ["/datasamples", "/entities", "/products/", "/products/{id}/", "/products/{id}/prices/", "/suppliers/", "/suppliers/{supplierId}/"],
            document.Paths.Keys.Order());
        // No Order() is applied here, so this check also fixes the enumeration order of the
        // /products/ paths.
        Assert.Equal(
            ["ListProducts", "GetProduct", "GetProductPrices"],
            document.Paths.Where(p => p.Key.StartsWith("/products/")).Select(p => p.Value["get"].OperationId));

        var item = document.Paths["/products/{id}/"]["get"];
        Assert.Equal("Product not found.", item.Responses["404"].Description);
        var prices = document.Paths["/products/{id}/prices/"]["get"];
        // The identifier path parameter is expected first, followed by the data source parameters
        // in declaration order with their required flags.
        Assert.Equal(
            [("id", true), ("currency", true), ("limit", false)],
            prices.Parameters.Select(p => (p.Name, p.IsRequired)));

        Assert.Equal(["Product", "PublicDataSamples", "PublicEntity", "Supplier"], document.Definitions.Keys.Order());
        var product = document.Definitions["Product"];
        Assert.Equal(["InStock", "OutOfStock"], product.Properties["availability"].Enumeration);
        Assert.Equal(JsonObjectType.String, product.Properties["tags"].Item.Type);
        // The serialized document is expected to keep the operation ids.
        Assert.Contains("\"ListProducts\"", document.ToJson());
    }
}

/*
 * Sends requests through a PublicationRequestManager built from the catalog description and checks
 * the JSON answers and the exception types raised for bad requests. The GetAsync helper asks for
 * the "json" format, asserts the media type and parses the UTF-8 content, so links taken from one
 * answer can be requested in turn.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FendaVia.Em2s.ServiceModel.Publication.Tests;

public class ServeTests
{
    private const string BaseAddress = "http://127.0.0.1:5000/api/";

    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own manager.
    /// </summary>
    private readonly PublicationRequestManager manager = new(
        CatalogConfigurator.Build(),
        new Uri(BaseAddress),
        new ServiceCollection().BuildServiceProvider());

    [Fact]
    public async Task GetAsync_AnswersCollectionsItemsAndDataSourcesWithLinksThatAreAnsweredToo()
    {
        var products = (JArray) await GetAsync(BaseAddress + "products/");

        Assert.Equal(["Chair", "Table"], products.Select(p => (string) p["name"]));
        Assert.Equal(BaseAddress + "suppliers/s1/", (string) products[0]["supplier"]);
        Assert.Equal(BaseAddress + "products/p2/prices/", (string) products[1]["prices"]["href"]);
        Assert.Equal("Woodworks", (string) (await GetAsync((string) products[0]["supplier"]))["name"]);
        // A query string appended to a data source href is expected to pass the currency, and p2
        // in USD is expected to yield an empty array.
        Assert.Empty((JArray) await GetAsync(products[1]["prices"]["href"] + "?currency=USD"));

        var chair = await GetAsync(BaseAddress + "products/p1/");
        Assert.Equal("InStock", (string) chair["availability"]);
        Assert.Equal(["wood", "seat"], chair["tags"].Values<string>());

        var prices = await GetAsync(BaseAddress + "products/p1/prices/?currency=EUR");
        Assert.True(JToken.DeepEquals(JArray.Parse("""[{ "value": 40.0 }]"""), prices), prices.ToString());
    }

    [Fact]
    public async Task GetAsync_ReportsEachRequestErrorWithThePublicationExceptions()
    {
        Assert.Contains("p9", (await Assert.ThrowsAsync<ObjectNotFoundException>(() =>
            GetAsync(BaseAddress + "products/p9/"))).Message);
        // Omitting the required currency parameter is expected to raise
        // DataSourceParameterException naming it.
        Assert.Contains("currency", (await Assert.ThrowsAsync<DataSourceParameterException>(() =>
            GetAsync(BaseAddress + "products/p1/prices/"))).Message);
        Assert.Contains("orders/", (await Assert.ThrowsAsync<UriNotMatchException>(() =>
            GetAsync(BaseAddress + "orders/"))).Message);
        // The format name "xml" is expected to be rejected with
        // NotSupportedResponseFormatException.
        Assert.Contains("xml", (await Assert.ThrowsAsync<NotSupportedResponseFormatException>(() =>
            manager.GetAsync(new PublicationRequest(new Uri(BaseAddress + "products/"), "xml")))).Message);
        // Registering "JSON" again is expected to fail, because that format name is already taken.
        Assert.Contains("JSON", Assert.Throws<ArgumentException>(() =>
            ResponseFormat.Register("JSON", MimeTypes.Json, JsonResponseFormatSerializer.Instance)).Message);
    }

    /// <summary>
    /// Every answer is checked for the application/json media type before its bytes are decoded as
    /// UTF-8 and parsed.
    /// </summary>
    private async Task<JToken> GetAsync(string uri)
    {
        var response = await manager.GetAsync(new PublicationRequest(new Uri(uri), "json"));

        Assert.Equal("application/json", response.MimeType.MediaType);
        return JToken.Parse(Encoding.UTF8.GetString(response.Content));
    }
}

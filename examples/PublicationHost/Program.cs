/*
 * Builds the publication description once at startup from StationsConfigurator. That description
 * feeds both a Swagger JSON string, generated a single time, and a request manager that answers
 * every other GET under /api/. Each request becomes a PublicationRequest and is answered as raw
 * bytes with the response's media type. Known publication exceptions become 404 or 400 text
 * responses.
 */
using FendaVia.Em2s.ServiceModel.Publication;
using FendaVia.Em2s.ServiceModel.Publication.Fluent;
using FendaVia.Em2s.ServiceModel.Publication.Swagger;
using Microsoft.AspNetCore.Http.Extensions;
using PublicationHost;

// A small back end: the publication of StationsConfigurator under {address}/api/, and its Swagger document.
var builder = WebApplication.CreateBuilder(args);
var address = (builder.Configuration["urls"] ?? "http://127.0.0.1:5000").Split(';')[0].TrimEnd('/');
builder.WebHost.UseUrls(address);
var app = builder.Build();

var baseAddress = new Uri(address + "/api/");
var publication = new PublicationWebServiceBuilder(app.Services);
publication.Register(new StationsConfigurator());
var description = publication.Build();
var manager = new PublicationRequestManager(description, baseAddress, app.Services);
var swagger = new SwaggerPublicationDocumentationGenerator()
    .Generate(description, new SwaggerPublicationDocumentationGeneratorOptions(baseAddress))
    .ToJson();

app.MapGet("/api/swagger.json", () => Results.Text(swagger, MimeTypes.Json.MediaType));
app.MapGet("/api/{**path}", async (HttpContext http) =>
{
    try
    {
        var request = new PublicationRequest(
            new Uri(http.Request.GetEncodedUrl()),
            http.Request.Query["format"].FirstOrDefault() ?? ResponseFormat.Json.Name);
        var response = await manager.GetAsync(request, http.RequestAborted);
        return Results.Bytes(response.Content, response.MimeType.MediaType);
    }
    catch (Exception e) when (e is UriNotMatchException or ObjectNotFoundException or DataSourceNotFoundException)
    {
        // Unknown paths, unknown identifiers and missing data sources map to 404; other exceptions
        // are not caught here.
        return Results.Text(e.Message, statusCode: StatusCodes.Status404NotFound);
    }
    catch (Exception e) when (e is DataSourceParameterException or NotSupportedResponseFormatException)
    {
        return Results.Text(e.Message, statusCode: StatusCodes.Status400BadRequest);
    }
});

app.Run();

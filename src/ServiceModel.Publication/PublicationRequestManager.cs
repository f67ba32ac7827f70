using System.Globalization;
using System.Web;
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// Answers the GET requests of the endpoints of a <see cref="WebServiceDescription"/>: a collection
/// <c>path/</c>, an item <c>path/{id}/</c> and an item's data source <c>path/{id}/{name}/</c>.
/// </summary>
public sealed class PublicationRequestManager : IPublicationRequestManager
{
    private readonly Uri baseAddress;
    private readonly IServiceProvider serviceProvider;
    private readonly UriTemplateTable table;

    /// <summary>
    /// Initializes a new instance of the <see cref="PublicationRequestManager"/> class.
    /// </summary>
    /// <param name="description">The published web service.</param>
    /// <param name="baseAddress">The address, ending with a slash, that the endpoints are published under.</param>
    /// <param name="serviceProvider">The services handed on to the property values.</param>
    /// <exception cref="ArgumentNullException">An argument is <c>null</c>.</exception>
    public PublicationRequestManager(
        WebServiceDescription description,
        Uri baseAddress,
        IServiceProvider serviceProvider)
    {
        ValidationHelper.IsNotNull(description, nameof(description));
        ValidationHelper.IsNotNull(baseAddress, nameof(baseAddress));
        ValidationHelper.IsNotNull(serviceProvider, nameof(serviceProvider));

        var templates = new List<UriTemplateDataSource>();

        foreach (var endpoint in description.Endpoints)
        {
            templates.Add(Template(endpoint.Path, new EndpointUriTemplateDataSource(endpoint)));

            if (endpoint.IdentifiableDataSource is null)
                continue;

            var itemPath = endpoint.Path + "{" + endpoint.IdentifiableDataSource.IdentifierName + "}/";
            templates.Add(Template(itemPath, new IdentifiableEndpointUriTemplateDataSource(endpoint)));

            foreach (var dataSource in endpoint.DataSources)
            {
                templates.Add(Template(
                    itemPath + dataSource.DataSource.Name + "/",
                    new DataSourceUriTemplateDataSource(endpoint, dataSource.DataSource)));
            }
        }

        this.baseAddress = baseAddress;
        this.serviceProvider = serviceProvider;
        table = new UriTemplateTable(baseAddress, templates);
    }

    /// <summary>
    /// Answers the specified GET request.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">A token used in order to this operation can be canceled.</param>
    /// <returns>A task whose result is the response in the requested format.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="request"/> is <c>null</c>.</exception>
    /// <exception cref="NotSupportedResponseFormatException">The requested format is not registered.</exception>
    /// <exception cref="UriNotMatchException">The URI matches no endpoint.</exception>
    /// <exception cref="ObjectNotFoundException">No object has the requested identifier.</exception>
    /// <exception cref="DataSourceParameterException">A required data source parameter is missing.</exception>
    /// <exception cref="DataSourceNotFoundException">The object has no such data source.</exception>
    public async Task<PublicationResponse> GetAsync(
        PublicationRequest request,
        CancellationToken cancellationToken = default)
    {
        ValidationHelper.IsNotNull(request, nameof(request));

        var format = ResponseFormat.TryFrom(request.Format)
            ?? throw new NotSupportedResponseFormatException(
                PublicationResources.NotSupportedResponseFormat.FormatCurrentUICulture(request.Format));

        var uri = new Uri(request.Uri.GetLeftPart(UriPartial.Path));
        var match = table.Match(uri)
            ?? throw new UriNotMatchException(PublicationResources.UriNotMatch.FormatCurrentUICulture(uri));

        var parameters = HttpUtility.ParseQueryString(request.Uri.Query);

        foreach (var binding in match.Match.Bindings)
            parameters[binding.Key] = Convert.ToString(binding.Value.Value, CultureInfo.InvariantCulture);

        var context = new PublicationRequestContext(baseAddress, uri, parameters, serviceProvider);
        var data = await match.DataSource.GetDataAsync(context, cancellationToken).ConfigureAwait(false);

        using var content = new MemoryStream();
        format.Serializer.Serialize(data ?? JValue.CreateNull(), content);

        return new PublicationResponse(format.MimeType, content.ToArray());
    }

    private static UriTemplateDataSource Template(string path, IUriTemplateDataSource dataSource)
        => new UriTemplateDataSource(new UriTemplate.Core.UriTemplate(path), dataSource);
}

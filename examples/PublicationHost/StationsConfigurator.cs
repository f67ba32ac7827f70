/*
 * Describes an in-memory weather service to the publication builder. Configure defines the Station
 * and Alert types, binds their properties to record members, and publishes two endpoints backed by
 * the nested data sources. Stations are served as a collection or by identifier, each station
 * exposes its readings through its own data source filtered by a query parameter, and each alert
 * links to its station's endpoint.
 */
using System.Collections;
using FendaVia.Em2s;
using FendaVia.Em2s.ServiceModel.Publication;
using FendaVia.Em2s.ServiceModel.Publication.Fluent;

namespace PublicationHost;

public sealed record Reading(string Quantity, DateTime Time, double Value);

public sealed record Station(string Id, string Name, bool Online, string[] Sensors, Reading[] Readings);

public sealed record Alert(string Message, string StationId);

/// <summary>Publishes a few weather stations and their alerts, held in memory.</summary>
public sealed class StationsConfigurator : IPublicationWebServiceConfigurator
{
    /// <summary>
    /// Only brest has readings; lyon is offline with an empty readings array, so its readings
    /// source yields nothing for any quantity.
    /// </summary>
    private static readonly Station[] Stations =
    [
        new("brest", "Brest harbour", true, ["temperature", "wind"],
            [new("temperature", new DateTime(2026, 12, 1, 12, 0, 0, DateTimeKind.Utc), 9.5),
             new("wind", new DateTime(2026, 12, 1, 12, 0, 0, DateTimeKind.Utc), 42)]),
        new("lyon", "Lyon airport", false, ["temperature"], []),
    ];

    private static readonly Alert[] Alerts = [new("Gale warning", "brest")];

    public void Configure(IPublicationWebServiceBuilderContext context)
    {
        var webService = context.WebService
            .WithTitle(new LocalizableString("Weather stations"))
            .WithVersion("1.0.0")
            .WithContact("Operations", "operations@example.org");

        var station = webService.TypeFrom<Station>("Station");
        station.Property("name").BindTo(s => s.Name);
        // The boolean Online is published as an enum: true maps to Online and false to Offline.
        station.Property("status").BindTo(s => s.Online).ReturnsEnum(status =>
        {
            status.Enum("Online").When(online => online);
            status.Enum("Offline").When(online => !online);
        });
        station.Property("sensors").BindToCollection(s => s.Sensors);
        // A new ReadingsDataSource is built from each station, so the readings are those of the
        // station being published; quantity is declared as a required parameter of this data
        // source.
        station.Property("readings")
            .BindToDataSource(s => new ReadingsDataSource(s))
            .ForEachReturns<Reading>(reading =>
            {
                reading.Property("time").BindTo(r => r.Time);
                reading.Property("value").BindTo(r => r.Value);
            })
            .WithParameters(parameters => parameters.Declare<string>("quantity").IsRequired());

        var stations = new StationsDataSource();
        // The same instance serves the whole collection and lookups by identifier. stationId names
        // the identifier, and s.Id supplies each station's value.
        var stationEndpoint = webService.Publish(stations, "stations")
            .Returns(station)
            .WithIdentifiableDataSource<Station>(stations, "stationId", s => s.Id);

        var alert = webService.TypeFrom<Alert>("Alert");
        alert.Property("message").BindTo(a => a.Message);
        // The alert's StationId is the target identifier on the stations endpoint, e.g. "brest"
        // for the gale warning.
        alert.Property("station").EndpointLink(a => a.StationId).To(stationEndpoint);
        webService.Publish(new AlertsDataSource(), "alerts").Returns(alert);
    }

    private sealed class StationsDataSource : IDataSource, IIdentifiableDataSource
    {
        public Task<IEnumerable> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default)
            => Task.FromResult<IEnumerable>(Stations);

        /// <summary>
        /// Gives null when no station has the identifier, e.g. "paris".
        /// </summary>
        public Task<object?> GetDataAsync(IPublicationRequestContext context, string id, CancellationToken cancellationToken = default)
            => Task.FromResult<object?>(Stations.FirstOrDefault(s => s.Id == id));
    }

    private sealed class AlertsDataSource : IDataSource
    {
        public Task<IEnumerable> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default)
            => Task.FromResult<IEnumerable>(Alerts);
    }

    private sealed class ReadingsDataSource(Station station) : IDataSource
    {
        public Task<IEnumerable> GetDataAsync(IPublicationRequestContext context, CancellationToken cancellationToken = default)
            => Task.FromResult<IEnumerable>(station.Readings.Where(r => r.Quantity == context.Parameters["quantity"]));
    }
}

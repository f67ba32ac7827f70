// Stand-ins for the larger program's domain types, which this library only reflects over
// (PublicationServiceHelper): kept minimal, they carry none of the program's behaviour.
namespace FendaVia.Em2s
{
    /// <summary>An entity of the larger program.</summary>
    internal interface IEntityBase
    {
    }

    /// <summary>A reference to an entity of the larger program.</summary>
    internal interface IEntityReference
    {
    }

    /// <summary>The base of the larger program's entities.</summary>
    internal abstract class EntityBase : IEntityBase
    {
    }
}

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>The base of the larger program's time series.</summary>
    internal abstract class TimeSeriesBase
    {
    }
}
